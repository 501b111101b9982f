/*
 * Holds one serializable fidelity item: block count and progress, bonus, target and per-language
 * arguments, read by the fidelity tooltip and drag marker through Ma.Gc.Fidelitys.
 */
using System;

[Serializable]
public class Fidelity {
    public int fId;
    public int fBlocks;
    public int fBlocksDone;
    public int fBlocksTemporal;
    public int fGold;
    public bool fOnSellList;
    public bool fModifiedByAddon;
    /// <summary>
    /// Target, owner and order start at -1, and bonus starts at 5.
    /// </summary>
    public int fTarget = -1;
    public int fBonus = 5;
    public int fOwner = -1;
    public string fImageTV = string.Empty;
    public int fOrder = -1;
    public string fArgument = string.Empty;
    public string fArgument_en = string.Empty;
    public string fArgument_es = string.Empty;
    public string fArgument_de = string.Empty;
    public string fArgument_ru = string.Empty;
    public string fArgument_fr = string.Empty;
    public string fArgument_pt = string.Empty;

    public Fidelity(){
    }
}
