namespace Welnolor.Stars
{
    /// <summary>
    /// Every item, by its number code: the first digit is the group (1 weapon, 2 device), the
    /// middle two the family and the last the mark. SaveManager saves these numbers.
    /// </summary>
    public enum ItemType
    {
        RG1 = 10011,
        RG2 = 10012,
        L1 = 10021,
        L2 = 10022,
        Bomber1 = 10031,
        Bomber2 = 10032,
        XD1 = 10041,
        SG1 = 20011,
        SG2 = 20012,
        ER1 = 20021,
        ER2 = 20022,
        AR1 = 20031,
        AR2 = 20032,
        Booster1 = 20041
    }
}
