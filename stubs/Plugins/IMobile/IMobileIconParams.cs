// Stand-in for the i-mobile ad SDK's icon ad settings (IMobileIconParams), written from MainGame and ShopForAndroid.
public class IMobileIconParams
{
	public int iconNumber;
	public int iconSize;
	public string iconTitleFontColor;
	public bool iconTitleShadowEnable;
}
