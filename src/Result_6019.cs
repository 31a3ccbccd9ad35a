/*
 * Response payload whose data holds a list of QuestData entries.
 */
using UnityEngine;
using System.Collections.Generic;
 
public class Result_6019 : Result_JsonBase
{
    public Result_6019_Data data;
    public class Result_6019_Data
    {
        public List<QuestData> questList;
    }
}
