/*
 * Tracks difficulty for the highlight sequence. LevelUp grows the length by sequanceLenghtModifier
 * while below the cap and moves alightDuration a fraction of the way to minAlightDuration. E.g.
 * with duration 1, minimum 0.5 and modifier 0.2, the duration goes 1 to 0.9 to 0.82.
 */
using UnityEngine;

public class MemoryDificultyManageur : MonoBehaviour
{
    [Range(0, 1)]
    public float alightDurationModifier = 0.2f;
    public float startAlightDuration = 1;
    public float minAlightDuration = 0.5f;

    private int sequanceLenght = 2;

    internal float alightDuration = 1;
    public int stratSequanceLenght = 2;
    public int maxSequanceLenght = 9999;
    [Range(0, 10)]
    public int sequanceLenghtModifier = 1;

    internal int SequanceLenght
    {
        get
        {
            return sequanceLenght;

        }
        set
        {
            sequanceLenght = value;
        }
    }


    internal void LevelUp()
    {
        if (SequanceLenght < maxSequanceLenght)
            SequanceLenght += sequanceLenghtModifier;
        alightDuration -= (alightDuration - minAlightDuration) * alightDurationModifier;

    }



    /// <summary>
    /// Replaces the field defaults with the Inspector start values.
    /// </summary>
    void Start()
    {
        SequanceLenght = stratSequanceLenght;
        alightDuration = startAlightDuration;
    }

}
