/*
 * Keeps weapon records in lists grouped by a string key, and the constructor starts the dictionary
 * empty. Clone and ShallowCopy both return a field-by-field MemberwiseClone, typed as object and
 * as WeaponInfo.
 */
using System;
using System.Collections.Generic;

public class WeaponInfo : ICloneable
{
    public long id;
    public string name;
    public double count;
    public int type;
    public int cash_god;
    public double buyingAmount;
    public int discount;
    public double discountedbuyingAmount;


    public object Clone()
    {
        return this.MemberwiseClone();
    }

    public WeaponInfo ShallowCopy()
    {
        return (WeaponInfo)this.MemberwiseClone();
    }
}

public class WeaponCategory
{
    public Dictionary<string, List<WeaponInfo>> weaponList;
    public WeaponCategory()
    {
        weaponList = new Dictionary<string, List<WeaponInfo>>();
    }


}
