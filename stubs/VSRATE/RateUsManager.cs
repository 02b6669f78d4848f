// Stand-in for the VSRATE rate-us package: ShowRateUs prints the prompt and counts how often it was shown.
using UnityEngine;

namespace AppAdvisory.VSRATE
{
    public class RateUsManager
    {
        public static int ShownCount;

        public static void ShowRateUs(bool show)
        {
            ShownCount++;
            Debug.Log("Rate us: enjoying the game? Give it five stars!");
        }
    }
}
