// Stand-in for the RateBox asset (PaperPlaneTools.RateBox): Show prints the rating prompt.
// Stand-in-only, for tests: shownCount counts the prompts shown.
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

        public int shownCount { get; private set; }

        public void Show()
        {
            shownCount++;
            UnityEngine.Debug.Log("RateBox: Rate this app? [Rate] [Later] [Never]");
        }
    }
}
