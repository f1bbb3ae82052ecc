// Stand-in for the Android native utility plugin in the game's build. The game only listens for
// package-check answers and never asks for one, so the event is never raised here.
using System;

#pragma warning disable 67 // the game only subscribes; nothing here raises the event

public class AN_PackageCheckResult
{
	public string packageName { get; private set; }
	public bool IsSucceeded { get; private set; }
}

public static class AndroidNativeUtility
{
	public static event Action<AN_PackageCheckResult> OnPackageCheckResult;
}
