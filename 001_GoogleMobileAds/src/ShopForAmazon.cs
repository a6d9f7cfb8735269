using UnityEngine;


/// <summary>
/// ショップのクラス
/// </summary>
public class ShopForAmazon : CommonObject
{
    /// <summary>
    /// Shop class with only a base constructor and no members of its own.
    /// </summary>
    public ShopForAmazon()
        : base()
    {
    }

}
