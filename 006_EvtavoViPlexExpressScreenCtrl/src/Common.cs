/*
 * Holds four public static model-name strings, two NS2K and two EMP200 variants.
 */
namespace Evtavo.ViPlex.Express.ScreenCtrl {
    public static class Common {
        public static string NS2K = "NS2K-40H";

        public static string EMP200_40H = "EMP200-40H";

        public static string NS2K_40M = "NS2K-40M";

        public static string EMP200_40M = "EMP200-40M";
    }
}
