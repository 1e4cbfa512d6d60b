// Stand-in for the EZ Dialogs asset (namespace EZ.UI.Dialogs): the game only imports the namespace, so it is an empty declaration.
namespace EZ.UI.Dialogs
{
    internal static class EZDialogsStandIn
    {
    }
}
