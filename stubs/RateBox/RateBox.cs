// Stand-in for the RateBox asset (PaperPlaneTools.RateBox): Show prints the rating prompt.
// Stand-in-only, for tests: ShownCount counts the prompts shown.
namespace PaperPlaneTools
{
    public class RateBox
    {
        private static RateBox instance;

        public static RateBox Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new RateBox();
                }
                return instance;
            }
        }

        public int ShownCount { get; private set; }

        public void Show()
        {
            ShownCount++;
            UnityEngine.Debug.Log("RateBox: Rate this app? [Rate] [Later] [Never]");
        }
    }
}
