/*
 * Keeps a persistent countdown, stored in ObscuredPrefs, for one boost event type. Each time a
 * different event type is rolled, UpdateCounter lowers the count by 1; rolling this type redraws
 * it at random. ReachedLimit reports when the count has gone below zero. Purchases shorten the
 * drawn range and switch the entry multiplier to purchMod.
 */
using CodeStage.AntiCheat.ObscuredTypes;

public class BoostEventCounter
{
	private ObscuredString _saveKey;

	private ObscuredString _saveKeyPurch;

	private ObscuredInt _minCounterApperance;

	private ObscuredInt _maxCounterApperance;

	private ObscuredInt _currentCount;

	private ObscuredInt _NumberOfMadePurchases;

	private ObscuredFloat _purchMod;

	public BoostEventType EventType { get; private set; }

	public BoostEventCounter(BoostEventType eventType, int minCounterApperance, int maxCounterApperance, float purchMod, ObscuredString saveKey)
	{
		EventType = eventType;
		_saveKey = saveKey;
		_minCounterApperance = minCounterApperance;
		_maxCounterApperance = maxCounterApperance;
		// Purchases are stored under the event's key with a "_PURCH" suffix.
		_saveKeyPurch = saveKey + "_PURCH";
		_purchMod = purchMod;
		if (ObscuredPrefs.HasKey(_saveKey))
		{
			_currentCount = ObscuredPrefs.GetInt(_saveKey);
		}
		else
		{
			// This draw runs before the purchase count is loaded, so the first counter for a key
			// never gets the purchase reduction.
			ResetCounter();
		}
		if (ObscuredPrefs.HasKey(_saveKeyPurch))
		{
			_NumberOfMadePurchases = ObscuredPrefs.GetInt(_saveKeyPurch);
		}
	}

	public void UpdateCounter(BoostEventType rolledEventType)
	{
		if (EventType != rolledEventType)
		{
			_currentCount = _currentCount - 1;
			ObscuredPrefs.SetInt(_saveKey, _currentCount);
			ObscuredPrefs.Save();
		}
		else
		{
			ResetCounter();
		}
	}

	public void ResetCounter()
	{
		int minReduction = 0;
		int reduction = 0;
		if (_NumberOfMadePurchases > 0)
		{
			// After any purchase the upper bound drops by a quarter of the max, using integer
			// division: a max of 20 gives 15, and a max of 10 gives 8.
			reduction = _maxCounterApperance / 4;
			if (reduction < minReduction)
			{
				reduction = minReduction;
			}
		}
		_currentCount = H.RangeRandom(_minCounterApperance, _maxCounterApperance - reduction);
		ObscuredPrefs.SetInt(_saveKey, _currentCount);
	}

	public void PurchaseMade()
	{
		_NumberOfMadePurchases = (int)_NumberOfMadePurchases + 1;
		// The counter is redrawn right away so the shorter range takes effect, and then the
		// purchase count is saved.
		ResetCounter();
		ObscuredPrefs.SetInt(_saveKeyPurch, _NumberOfMadePurchases);
		ObscuredPrefs.Save();
	}

	public void ResetPurchase()
	{
		_NumberOfMadePurchases = 0;
		ResetCounter();
		ObscuredPrefs.SetInt(_saveKeyPurch, _NumberOfMadePurchases);
		ObscuredPrefs.Save();
	}

	public bool ReachedLimit()
	{
		// A counter drawn as 2 reaches its limit after three non-matching rolls: 1, 0, then -1.
		if (_currentCount >= 0)
		{
			return false;
		}
		return true;
	}

	public float GetEntriesIncrease()
	{
		// Before any purchase the entry multiplier is 1; after one it is purchMod.
		if (_NumberOfMadePurchases == 0)
		{
			return 1f;
		}
		return _purchMod;
	}
}
