/*
 * Holds no fields or behavior; only an empty parameterless constructor is defined.
 */
using UnityEngine;

public class ShopFactory
{

    public ShopFactory()
    {

    }
}
