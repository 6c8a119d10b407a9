// Stand-in for the ad and account services behind the game's ADManager (an ad SDK's banner and the device's Google
// account): no ads are shown; GetAccount gives the account named by the environment variable GAME_ACCOUNT, empty when unset.
using System;

public static class ADManager {
	public static void init() {
	}

	public static void HideBanner() {
	}

	public static string GetAccount() {
		string account = Environment.GetEnvironmentVariable("GAME_ACCOUNT");
		return account == null ? string.Empty : account;
	}
}
