using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class CosmeticFactory 
{
    public static List<CosmeticItem> CreateCosmetics()
    {

        var returnList = new List<CosmeticItem>();
        returnList.Add(new CosmeticItem(1000, "Sanguine Wings", 750, CosmeticType.Material, "0001"));
        returnList.Add(new CosmeticItem(1001, "Obsidian Wings", 750, CosmeticType.Material, "0002"));
        returnList.Add(new CosmeticItem(1002, "Ancient Wings", 750, CosmeticType.Material, "0003"));
        returnList.Add(new CosmeticItem(1008, "Morbus Wings", 750, CosmeticType.Material, "0009"));
        returnList.Add(new CosmeticItem(1010, "Icarus Wings", 750, CosmeticType.Material, "0011"));
        returnList.Add(new CosmeticItem(1016, "Reaper Wings", 750, CosmeticType.Material, "0017"));


        returnList.Add(new CosmeticItem(1003, "Griseo Wings", 1000, CosmeticType.Material, "0004", 0, 0, null, new Vector3(), new Vector3(), false, 10));
        returnList.Add(new CosmeticItem(1006, "Mare Wings", 1000, CosmeticType.Material, "0007", 0, 0, null, new Vector3(), new Vector3(), false, 10 + 15));
        returnList.Add(new CosmeticItem(1014, "Omen Wings", 1000, CosmeticType.Material, "0015", 0, 0, null, new Vector3(), new Vector3(), false, 10 + 15 + 15));
        returnList.Add(new CosmeticItem(1017, "Bronzium Wings", 1000, CosmeticType.Material, "0018", 0, 0, null, new Vector3(), new Vector3(), false, 10 + 15 + 15 + 15));

        returnList.Add(new CosmeticItem(1004, "Dusk Wings", 1500, CosmeticType.Material, "0005", 0, 0, null, new Vector3(), new Vector3(), false, 10 + 15, 2000));
        returnList.Add(new CosmeticItem(1015, "Ignis Wings", 1500, CosmeticType.Material, "0016", 0, 0, null, new Vector3(), new Vector3(), false, 10 + 15, 2000));
        returnList.Add(new CosmeticItem(1009, "Lucifer Wings", 1500, CosmeticType.Material, "00010", 0, 0, null, new Vector3(), new Vector3(), false, 10 + 15 + 15 + 15, 3000));
        returnList.Add(new CosmeticItem(1012, "Dawn Wings", 1500, CosmeticType.Material, "0013", 0, 0, null, new Vector3(), new Vector3(), false, 10 + 15 + 15 + 15, 3000));
        returnList.Add(new CosmeticItem(1011, "Caelum Wings", 1500, CosmeticType.Material, "0012", 0, 0, null, new Vector3(), new Vector3(), false, 10 + 15 + 15 + 15, 3000));
        returnList.Add(new CosmeticItem(1005, "Vindicta Wings", 1500, CosmeticType.Material, "0006", 0, 0, null, new Vector3(), new Vector3(), false, 10 + 15, 2000));

        returnList.Add(new CosmeticItem(1013, "Mortem Wings", 1950, CosmeticType.Material, "0014", 0, 0, null, new Vector3(), new Vector3(), false, 10 + 15, 2000, 3000, 3000, 3000));
        returnList.Add(new CosmeticItem(1007, "Aurum Wings", 1950, CosmeticType.Material, "0008", 0, 0, null, new Vector3(), new Vector3(), false, 10 + 15, 2000, 3000, 3000, 3000));

        returnList.Add(new CosmeticItem(2000, "Helm of Valhalla", 250, CosmeticType.Helmet, "0002", 0, 0, null, new Vector3(0, 0, 0), new Vector3()).setItemIndex(0));
        returnList.Add(new CosmeticItem(2001, "Helm of Death", 250, CosmeticType.Helmet, "0003", 0, 0, null, new Vector3(0, 0, 0), new Vector3()).setItemIndex(1));
        returnList.Add(new CosmeticItem(2002, "Helm of Avan", 250, CosmeticType.Helmet, "0004", 0, 0, null, new Vector3(0, 0, 0), new Vector3()).setItemIndex(2));
        returnList.Add(new CosmeticItem(2003, "Executioners Mask", 250, CosmeticType.Helmet, "0005", 0, 0, null, new Vector3(0, 0, 0), new Vector3()).setItemIndex(3));
        returnList.Add(new CosmeticItem(2004, "Precursor Mask", 250, CosmeticType.Helmet, "0006", 0, 0, null, new Vector3(0, 0, 0), new Vector3()).setItemIndex(4));

        returnList.Add(new CosmeticItem(2005, "Nero's Mask", 500, CosmeticType.Helmet, "0007", 0, 0, null, new Vector3(0, 0, 0), new Vector3(), false, 25).setItemIndex(5));
        returnList.Add(new CosmeticItem(2007, "Helm of Kamengrad", 500, CosmeticType.Helmet, "0009", 0, 0, null, new Vector3(0, 0, 0), new Vector3(), false, 25).setItemIndex(7));
        returnList.Add(new CosmeticItem(2009, "Helm of Sapientiae", 500, CosmeticType.Helmet, "0011", 0, 0, null, new Vector3(0, 0, 0), new Vector3(), false, 25).setItemIndex(9));
        returnList.Add(new CosmeticItem(2011, "Helm of Easthaven", 500, CosmeticType.Helmet, "0013", 0, 0, null, new Vector3(0, 0, 0), new Vector3(), false, 25).setItemIndex(11));
        returnList.Add(new CosmeticItem(2013, "Mask of Solis", 500, CosmeticType.Helmet, "0015", 0, 0, null, new Vector3(0, 0, 0), new Vector3(), false, 25).setItemIndex(13));

        returnList.Add(new CosmeticItem(2006, "Ruber Mortem's Mask", 850, CosmeticType.Helmet, "0008", 0, 0, null, new Vector3(0, 0, 0), new Vector3(), false, 50).setItemIndex(6));
        returnList.Add(new CosmeticItem(2012, "Diablo's Mask", 850, CosmeticType.Helmet, "0014", 0, 0, null, new Vector3(0, 0, 0), new Vector3(), false, 50).setItemIndex(12));
        returnList.Add(new CosmeticItem(2010, "Helm of Videntes", 850, CosmeticType.Helmet, "0012", 0, 0, null, new Vector3(0, 0, 0), new Vector3(), false, 50).setItemIndex(10));
        returnList.Add(new CosmeticItem(2008, "Helm of Aureum", 850, CosmeticType.Helmet, "0010", 0, 0, null, new Vector3(0, 0, 0), new Vector3(), false, 50).setItemIndex(8));


        returnList.Add(new CosmeticItem(1018555, "Mod Wings", 3000, CosmeticType.Material, "mods", 0, 0, null, new Vector3(), new Vector3(), true, 10+15, 2000,3000,3000,3000));
        returnList.Add(new CosmeticItem(1019555, "Wings of Wings", 3000, CosmeticType.Material, "discord", 0, 0, null, new Vector3(), new Vector3(), true, 10+15,2000,3000,3000,3000));







        returnList.AddRange(CreateItems(CosmeticType.HairStyle, string.Empty, 60, "01", new Vector3(-12.8f, -5.34f, 0), new Vector3(0.2f,-25.34f,0), 11, GetHairDic(new List<int> { 3001, 3002, 3003, 3004, 3005, 3006, 3007, 3008, 3009, 3010, 3011, 3012, 3013 })));
        returnList.AddRange(CreateItems(CosmeticType.HairStyle, string.Empty, 60, "02", new Vector3(-14.8f, -5.34f, 0), new Vector3(-3.8f,-25.34f,0), 12, GetHairDic(new List<int> { 3101, 3102, 3103, 3104, 3105, 3106, 3107, 3108,3109,3110,3111,3112,3113 })));
        returnList.AddRange(CreateItems(CosmeticType.HairStyle, string.Empty, 60, "03", new Vector3(-14.8f, -5.34f, 0), new Vector3(1.2f,-25.34f,0), 13, GetHairDic(new List<int> { 3201, 3202, 3203, 3204, 3205, 3206, 3207, 3208, 3209, 3210, 3211, 3212, 3213 })));

        returnList.AddRange(CreateItems(CosmeticType.HairStyle, string.Empty, 60, "04", new Vector3(3.2f, -5.34f, 0), new Vector3(-4.8f, -19.34f, 0f), 14, GetHairDic(new List<int> { 3301, 3302, 3303, 3304, 3305, 3306, 3307, 3308, 3309, 3310, 3311, 3312, 3313 })));
        returnList.AddRange(CreateItems(CosmeticType.HairStyle, string.Empty, 60, "05", new Vector3(3.2f, -5.34f, 0), new Vector3(-4.8f,-17.34f,0), 15, GetHairDic(new List<int> { 3401, 3402, 3403, 3404, 3405, 3406, 3407, 3408, 3409, 3410, 3411, 3412, 3413 })));
        returnList.AddRange(CreateItems(CosmeticType.HairStyle, string.Empty, 60, "06", new Vector3(5.2f, -5.34f, 0), new Vector3(0.2f,-39.34f,0), 16, GetHairDic(new List<int> { 3501, 3502, 3503, 3504, 3505, 3506, 3507, 3508, 3509, 3510, 3511, 3512, 3513 })));
        returnList.AddRange(CreateItems(CosmeticType.HairStyle, string.Empty, 60, "07", new Vector3(3.2f, -31.34f, 0), new Vector3(-4.8f,-15.34f,0), 17, GetHairDic(new List<int> { 3601, 3602, 3603, 3604, 3605, 3606, 3607, 3608, 3609, 3610, 3611, 3612, 3613 })));
        returnList.AddRange(CreateItems(CosmeticType.HairStyle, string.Empty, 60, "09", new Vector3(7.2f, -5.34f, 0), new Vector3(-5.1f,-45.34f,0), 18, GetHairDic(new List<int> { 3701, 3702, 3703, 3704, 3705, 3706, 3707, 3708, 3709, 3710, 3711, 3712, 3713 })));
        returnList.AddRange(CreateItems(CosmeticType.HairStyle, string.Empty, 60, "10", new Vector3(3.2f, -5.34f, 0), new Vector3(-4.8f,-50.34f,0), 19, GetHairDic(new List<int> { 3801, 3802, 3803, 3804, 3805, 3806, 3807, 3808, 3809, 3810, 3811, 3812, 3813 })));
        
        returnList.AddRange(CreateItems(CosmeticType.Beard, string.Empty, 60, "01", new Vector3(3,-19.34f,0), new Vector3(3f,-19.34f,0), 0, GetHairDic(new List<int> { 6001, 6002, 6003, 6004, 6005, 6006, 6007, 6008, 6009, 6010, 6011, 6012, 6013 }),0.51f));
        returnList.AddRange(CreateItems(CosmeticType.Beard, string.Empty, 60, "02", new Vector3(1.2f,-19.34f,0), new Vector3(1.2f,-19.34f,0), 1, GetHairDic(new List<int> { 6101, 6102, 6103, 6104, 6105, 6106, 6107, 6108, 6109, 6110, 6111, 6112, 6113 }),0.51f));
        returnList.AddRange(CreateItems(CosmeticType.Beard, string.Empty, 60, "03", new Vector3(3.2f,-28.34f,0), new Vector3(3.2f,-28.34f,0), 2, GetHairDic(new List<int> { 6201, 6202, 6203, 6204, 6205, 6206, 6207, 6208, 6209, 6210, 6211, 6212, 6213 }),0.51f));
        returnList.AddRange(CreateItems(CosmeticType.Beard, string.Empty, 60, "04", new Vector3(2.2f,-29.34f,0), new Vector3(2.2f,-29.34f,0), 3, GetHairDic(new List<int> { 6301, 6302, 6303, 6304, 6305, 6306, 6307, 6308, 6309, 6310, 6311, 6312, 6313 }),0.51f));
        returnList.AddRange(CreateItems(CosmeticType.Beard, string.Empty, 60, "05", new Vector3(2.2f,-28.34f,0), new Vector3(2.2f,-28.34f,0), 4, GetHairDic(new List<int> { 6401, 6402, 6403, 6404, 6405, 6406, 6407, 6408, 6409, 6410, 6411, 6412, 6413 }),0.51f));
        returnList.AddRange(CreateItems(CosmeticType.Beard, string.Empty, 60, "06", new Vector3(2.2f,-28.34f,0), new Vector3(2.2f,-28.34f,0), 5, GetHairDic(new List<int> { 6501, 6502, 6503, 6504, 6505, 6506, 6507, 6508, 6509, 6510, 6511, 6512, 6513 }),0.51f));


        returnList.AddRange(CreateItems(CosmeticType.Tatoo, string.Empty, 40, "1", new Vector3(8.2f,-2.38f,0), new Vector3(8.2f,-2.38f,0), 0, GetTatooDic(new List<int> { 9001, 9002, 9003, 9004, 9005, 9006, 9007, 9008, })));
        returnList.AddRange(CreateItems(CosmeticType.Tatoo, string.Empty, 40, "2", new Vector3(18.2f,-2.38f,0), new Vector3(18.2f,-2.38f,0), 1, GetTatooDic(new List<int> { 9101, 9102, 9103, 9104, 9105, 9106, 9107, 9108, })));


        returnList.AddRange(CreateItems(CosmeticType.Tatoo, string.Empty, 40, "3", new Vector3(8f,-2.38f,0), new Vector3(8f,-2.38f,0), 2, GetTatooDic(new List<int> { 9201, 9202, 9203, 9204, 9205, 9206, 9207, 9208, })));
        returnList.AddRange(CreateItems(CosmeticType.Tatoo, string.Empty, 40, "4", new Vector3(7.2f,-5.9f,0), new Vector3(7.2f,-5.9f,0), 3, GetTatooDic(new List<int> { 9301, 9302, 9303, 9304, 9305, 9306, 9307, 9308, })));
        returnList.AddRange(CreateItems(CosmeticType.Tatoo, string.Empty, 40, "5", new Vector3(8.2f,-6.9f,0), new Vector3(8.2f,-6.9f,0), 4, GetTatooDic(new List<int> { 9401, 9402, 9403, 9404, 9405, 9406, 9407, 9408, })));
        returnList.AddRange(CreateItems(CosmeticType.Tatoo, string.Empty, 40, "6", new Vector3(20.8f,7.4f,0), new Vector3(20.8f,7.4f,0), 5, GetTatooDic(new List<int> { 9501, 9502, 9503, 9504, 9505, 9506, 9507, 9508, })));
        returnList.AddRange(CreateItems(CosmeticType.Tatoo, string.Empty, 40, "7", new Vector3(12.4f,-2f,0), new Vector3(12.4f,-2f,0), 6, GetTatooDic(new List<int> { 9601, 9602, 9603, 9604, 9605, 9606, 9607, 9608, }),1.52f));
                returnList.AddRange(CreateItems(CosmeticType.Tatoo, string.Empty, 40, "8", new Vector3(8.27f,-7.58f,0), new Vector3(8.27f,-7.58f,0), 7, GetTatooDic(new List<int> { 9701, 9702, 9703, 9704, 9705, 9706, 9707, 9708, }),1.52f));
                        returnList.AddRange(CreateItems(CosmeticType.Tatoo, string.Empty, 40, "9", new Vector3(13.15f,1.22f,0), new Vector3(13.15f,1.22f,0), 8, GetTatooDic(new List<int> { 9801, 9802, 9803, 9804, 9805, 9806, 9807, 9808, }),1.52f));
                                returnList.AddRange(CreateItems(CosmeticType.Tatoo, string.Empty, 40, "10", new Vector3(13.9f,-14f,0), new Vector3(13.9f,-14f,0), 9, GetTatooDic(new List<int> { 9901, 9902, 9903, 9904, 9905, 9906, 9907, 9908, }),1.705f));
                                        returnList.AddRange(CreateItems(CosmeticType.Tatoo, string.Empty, 40, "11", new Vector3(10f,-33f,0), new Vector3(10f,-33f,0), 10, GetTatooDic(new List<int> { 10001, 10002, 10003, 10004, 10005, 10006, 10007, 10008, }),1));




        returnList.AddRange(CreateItems(CosmeticType.Tatoo, string.Empty, 40, "12", new Vector3(2.03f,-28f,0), new Vector3(2.03f,-28f,0), 11, GetTatooDic(new List<int> { 10101, 10102, 10103, 10104, 10105, 10106, 10107, 10108, }),0.8f));


#if UNITY_EDITOR
        var uniqueItems = from custom in returnList group custom by custom.Id into grouped select grouped.First();
        if(uniqueItems.ToList().Count != returnList.Count)
        {
            throw new System.Exception("Duplicates ids");
        }
#endif
        return returnList;
    }

    private static Dictionary<int, Color> GetHairDic(List<int> ids)
    {
        var dic = new Dictionary<int, Color>();
        var ii = 0;

        var colors = new List<Color>() {
            GetColorFromHex("#5C5C5C"),
            GetColorFromHex("#762828"),
            GetColorFromHex("#CF3E3E"),
            GetColorFromHex("#876B66"),
            GetColorFromHex("#DB904C"),
            GetColorFromHex("#F3DB77"),
            GetColorFromHex("#B36B59"),
            GetColorFromHex("#BA557F"),
            GetColorFromHex("#807EE0"),
            GetColorFromHex("#E2E2EC"),
            GetColorFromHex("#A5FBCB"),
            GetColorFromHex("#E399D5"),
            GetColorFromHex("#24B2A1"),
        };

        foreach(var id in ids)
        {
            dic.Add(id, colors[ii]);
            ii++;
        }
        return dic;
    }

    private static Dictionary<int, Color> GetTatooDic(List<int> ids)
    {
        var dic = new Dictionary<int, Color>();
        var ii = 0;

        var colors = new List<Color>() {
            GetColorFromHex("#383838"),
            GetColorFromHex("#760E0E"),
            GetColorFromHex("#62F3F0"),
            GetColorFromHex("#83309D"),
            GetColorFromHex("#BC3F0E"),
            GetColorFromHex("#3D457E"),
            GetColorFromHex("#D2A527"),
            GetColorFromHex("#5C0000"),
        };

        foreach(var id in ids)
        {
            dic.Add(id, colors[ii]);
            ii++;
        }
        return dic;
    }
    private static List<CosmeticItem> CreateItems(CosmeticType type, string name,int price, string filePath, Vector3 malePos, Vector3 femalePos, int itemIndex, Dictionary<int, Color> dic, float sizeModifier = 0)
    {
        var modItems = new List<CosmeticItem>();
        foreach (var item in dic)
        {
            modItems.Add(new CosmeticItem(item.Key,name,price, type, filePath,sizeModifier,0, item.Value, malePos,femalePos).setItemIndex(itemIndex));
        }

        return modItems;
    }

    private static Color GetColorFromHex(string hexString)
    {
        var color = new Color();
        ColorUtility.TryParseHtmlString(hexString, out color);
        return color;
    }


}
