/*
 * Keeps three fixed groups of world information ids. CheckCityFog acts only when the given id
 * belongs to the group. It then adds to the Character each world information of that group that
 * the manager knows and the character lacks.
 */
using UnityEngine;
using System.Collections.Generic;
using CodeStage.AntiCheat.ObscuredTypes;

public class FogController 
{
	static List<ObscuredInt> AvanIds = new List<ObscuredInt>
	{
		2091, 2092, 2093, 2094, 2108, 2109, 2110, 2111
	};

	 static List<ObscuredInt> KamengradIds = new List<ObscuredInt>
	{
		2239, 2221, 2222, 2223, 2238, 2204, 2205

	};

	static List<ObscuredInt> EasthavenIds = new List<ObscuredInt>
	{
		2285, 2286, 2287, 2288, 2268, 2269, 2270, 2271, 2251, 2252, 2253, 2254
	};

	public static void RevealFog(int fogWorldinformationId)
	{
	}

	static void CheckCities(ObscuredInt id)
	{
		CheckCityFog(AvanIds, id);
		CheckCityFog(KamengradIds, id);
		CheckCityFog(EasthavenIds, id);
	}

	 static void CheckCityFog(List<ObscuredInt> ids, int id)
	{
		if (ids.Contains(id))
		{
			foreach (var item in ids)
			{
				var wI = Singleton<WorldInformationManager>.Instance.GetWorldInformation(item);
				// Skips ids unknown to the manager and ones the character already has.
				if(wI != null && !Singleton<Character>.Instance.HasWorldInformation(item))
				{
					H.print("Revealing Fogpart "+ wI.Name);
					Singleton<Character>.Instance.AddWorldInformation(wI);
				}
			}
		}
	}
}
