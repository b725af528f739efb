/*
 * Serializable wrapper so JsonUtility can save and load the per-stage hint list.
 */
using System.Collections.Generic;

[System.Serializable]
public class HintOpenStatusList
{
    public List<HintOpenStatus> hintOpenStatusList = new List<HintOpenStatus>();
}
