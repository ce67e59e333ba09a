// Stand-in for the Facebook SDK for Unity: initialisation succeeds at once; no network.
namespace Facebook.Unity
{
	public delegate void InitDelegate();

	public static class FB
	{
		public static bool IsInitialized { get; private set; }

		public static void Init(InitDelegate onInitComplete)
		{
			IsInitialized = true;
			onInitComplete?.Invoke();
		}

		// Nothing to report without a network.
		public static void ActivateApp()
		{
		}
	}
}
