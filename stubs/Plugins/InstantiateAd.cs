// Stand-in for the ad service's InstantiateAd: GunSelection only raises its flag.
public class InstantiateAd
{
	public static bool AdFlag;
}
