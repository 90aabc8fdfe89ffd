/*
 * Serializable per-level arrays of flags, high scores, coins, stars and gem counts.
 */
using UnityEngine;
using System;

[Serializable]
public class SaveData
{
    public bool[] isAcitve;
    public int[] highScores;
    public int[] totalCoins;
    public int[] stars;
    public int[] gemsToCollect;
    public int[] gemsCollected;

}
