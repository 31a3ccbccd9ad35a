/*
 * Response payload carrying SC, bucks, level and experience values, token, fPoint and energy with
 * its time, plus one QuestData in questInfo.
 */
using UnityEngine;

public class Result_6020 : Result_JsonBase
{
    public Result_6020_Data data;

    public class Result_6020_Data
    {
        public int SC;
        public int bucks;
        public int myLv;
        public int uExp;
        public int nextExp;
        public int totalExp;
        public int token;
        public int fPoint;
        public int myEnergy;
        public long myEnergyTime;
        public QuestData questInfo;
    }

}
