// Stand-in for the game's Java activity (UnityPlayer.currentActivity): the methods IabService calls on it
// (init, getService, release). init makes a new billing service, release drops it.
public class UnityPlayerActivity
{
	private BillingService mService;

	public void init() { mService = new BillingService(); }
	public BillingService getService() { return mService; }
	public void release() { mService = null; }
}
