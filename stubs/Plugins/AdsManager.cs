// Stand-in for the ad plugin: no ad service here, so each call writes one line to standard output
// naming the ad asked for.
public static class AdsManager {
	public static void ShowBanner () { System.Console.WriteLine ("ad: banner"); }
	public static void ShowAdmobInterstitial () { System.Console.WriteLine ("ad: Admob interstitial"); }
	public static void ShowLeadboltInterstial () { System.Console.WriteLine ("ad: Leadbolt interstitial"); }
	public static void ShowHeyzapInterstitial () { System.Console.WriteLine ("ad: Heyzap interstitial"); }
}
