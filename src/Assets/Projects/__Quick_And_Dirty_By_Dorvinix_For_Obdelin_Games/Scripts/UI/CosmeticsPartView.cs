/*
 * Holds two options for opening a cosmetic view: whether it opens in shard-buying mode, and a
 * purchase source string.
 */
using UnityEngine;

public class OpenCosmeticView
{
    public bool openAsBuyShards = false;
    public string PurchaseSource;
}
