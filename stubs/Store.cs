// Stand-in for the app store's billing service. Every purchase is answered unpaid and a restore
// restores nothing; only a test's own call may set answersPaid.
using System;

public static class Store {
	internal static bool answersPaid;

	public static void Purchase(string productId, Action<bool> onResult) {
		Console.WriteLine("store: " + productId + (answersPaid ? " paid" : " not paid"));
		onResult(answersPaid);
	}

	public static void Restore(Action<bool> onResult) {
		Console.WriteLine("store: nothing to restore");
		onResult(false);
	}
}
