// Stand-in for the in-app purchase service: every purchase fails, unless a test has set it paid.
using System;

public static class Store
{
	internal static bool paid;

	public static void Buy(Action onPaid, Action onFailed)
	{
		if (paid)
		{
			onPaid();
		}
		else
		{
			onFailed();
		}
	}
}
