using UnityEngine;

/// <summary>
/// Members have no explicit values, so their order fixes the stored integers.
/// </summary>
public enum GameObjectType
{
    pinhead,//个位
    centreObject,//物块个位
    SmallBuliding,//十位
    BigBuliding,//百位
    SuperBigBuliding//千位
}
