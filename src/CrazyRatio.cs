/*
 * Plain data record of five integers, either all zero or set together through the five-argument
 * constructor.
 */
using UnityEngine;

public class CrazyRatio
{
    public int fGrade;
    public int crazyTime;
    public int crazyRandomTime;
    public int crazy2Ratio;
    public int crazy3Ratio;

    public CrazyRatio()
    {
        fGrade = 0;
        crazyTime = 0;
        crazyRandomTime = 0;
        crazy2Ratio = 0;
        crazy3Ratio = 0;
    }
    /// <summary>
    /// Arguments map to fields in declaration order; no range is checked.
    /// </summary>
    public CrazyRatio(int grade, int cTime, int cRandomTime, int c2Ratio, int c3Raitio)
    {
        fGrade = grade;
        crazyTime = cTime;
        crazyRandomTime = cRandomTime;
        crazy2Ratio = c2Ratio;
        crazy3Ratio = c3Raitio;
    }

}
