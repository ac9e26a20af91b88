// Ad stand-in (not Unity Ads): always ready; each Show is counted and logged, nothing is shown.
namespace UnityEngine.Advertisements
{
    public static class Advertisement
    {
        public static int shown;
        public static bool IsReady() => true;
        public static void Show()
        {
            shown++;
            Debug.Log("Advertisement shown");
        }
    }
}
