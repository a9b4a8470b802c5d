/*
 * Asset listing gift packs, each an array of named gifts with their counts.
 */
using UnityEngine;

[CreateAssetMenu(fileName ="GiftObject")]
public class GiftScriptableObject : ScriptableObject
{
    public GiftPack[] allGifts;
}

[System.Serializable]
public class GiftPack
{
    public Gift[] giftPacks;
}

[System.Serializable]
public class Gift
{
    public string giftName;
    public int giftCount;
}
