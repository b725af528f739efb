/// <summary>
/// Serializable record of how many hints have been opened for one stage.
/// </summary>
[System.Serializable]
public class HintOpenStatus
{
    public int stageId;
    public int stageOpenIndex;
}
