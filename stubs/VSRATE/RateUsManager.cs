// Stand-in for the VSRATE rate-us package: ShowRateUs logs the prompt.
using UnityEngine;

namespace AppAdvisory.VSRATE
{
    public class RateUsManager
    {
        public static void ShowRateUs(bool show)
        {
            Debug.Log("Rate us: enjoying the game? Give it five stars!");
        }
    }
}
