/*
 * Stand-in for the Chartboost ad SDK: interstitials can be asked for, but no ad ever caches, so
 * didCacheInterstitial never fires.
 */
using System;
using UnityEngine;

namespace ChartboostSDK
{
	public sealed class CBLocation
	{
		public static readonly CBLocation Default = new CBLocation("Default");

		readonly string m_Name;

		CBLocation(string name)
		{
			m_Name = name;
		}

		public override string ToString()
		{
			return m_Name;
		}
	}

	public static class Chartboost
	{
#pragma warning disable 67
		public static event Action<CBLocation> didCacheInterstitial;
#pragma warning restore 67

		public static void cacheInterstitial(CBLocation location)
		{
			Debug.Log("Chartboost cacheInterstitial " + location + ": no ad");
		}
	}
}
