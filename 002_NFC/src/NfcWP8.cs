/*
 * Hands out a lazily created, lock-guarded shared NfcWP8 instance.
 */
namespace NFC
{
	public class NfcWP8
	{

		private static NfcWP8 instance;


		public NfcWP8()
		{
		}

		private static readonly object sync = new object();

		public static NfcWP8 Instance
		{
			get
			{
				// Checking for null inside the lock keeps first callers racing here from each
				// constructing an instance.
				lock (NfcWP8.sync)
				{
					bool flag = instance == null;
					if (flag)
					{
						instance = new NfcWP8();
					}
				}
				return instance;
			}
		}
		public long SendNFCMessage(int iData)
		{
			return 0;
		}
		public void StopPublishMessage(long lID)
		{
		}
	}
}
