/*
 * Picks the day's three quests from QuestData assets and records the day they were picked, along
 * with a running earnings counter. QuestData is a ScriptableObject asset that holds the QuestDef
 * entries to draw from.
 */
using System; using System.Collections; using System.Collections.Generic; using UnityEngine; [Serializable] public class QuestCollection {

    
    [SerializeField]
    private List<Quest> dailyQuests;
    [SerializeField]
    private int dailyQuestEarning;
    [SerializeField]
    private DateTime questDay;


    public QuestCollection()
    {
        dailyQuests = new List<Quest>();
        dailyQuestEarning = 0;
    }
    

    public void PopulateDailyQuests(QuestData questDataEasy, QuestData questDataMedium, QuestData questDataHard)
    {
        List <QuestDef> quesst = new List<QuestDef>();
        // Random.Range with ints excludes the maximum, so the index always falls inside the list;
        // an empty tier list would throw when indexed.
        quesst.Add(questDataEasy.questDefs[UnityEngine.Random.Range(0, questDataEasy.questDefs.Count)]);
        quesst.Add(questDataMedium.questDefs[UnityEngine.Random.Range(0, questDataMedium.questDefs.Count)]);
        quesst.Add(questDataHard.questDefs[UnityEngine.Random.Range(0, questDataHard.questDefs.Count)]);
        // Cleared only after all three picks succeed, so a failing pick leaves the previous quests
        // in place.
        dailyQuests.Clear();
    
        for (int i = 0; i < 3; i++)
        {
            Quest temp = new Quest(quesst[i].eventType,quesst[i].questType);
            temp.Name = quesst[i].name;
            temp.Amount = quesst[i].questAmount;
            temp.Description = quesst[i].description;
            temp.CoinReward = quesst[i].coinReward;
            temp.VelrolorPoint = quesst[i].velrolorReward;
            temp.QuestLevel = quesst[i].questLevel;
            dailyQuests.Add(temp);
        }
        questDay = DateTime.Today;
    }

    public void PopulateDailyQuests(QuestData questData)
    {
        System.Random random = new System.Random();
        List<int> alreadyRandomIndex = new List<int>();
        int randomIndex;
        // Draws until three different indices are found, so the list needs at least three defs or
        // this loop never ends.
        while(alreadyRandomIndex.Count < 3)
        {
            randomIndex = random.Next(0, questData.questDefs.Count);
            if(!alreadyRandomIndex.Contains(randomIndex))
            {
                alreadyRandomIndex.Add(randomIndex);
            }
        }

        List<QuestDef> questDefTemps = new List<QuestDef>();
        questDefTemps.Add(questData.questDefs[alreadyRandomIndex[0]]);
        questDefTemps.Add(questData.questDefs[alreadyRandomIndex[1]]);
        questDefTemps.Add(questData.questDefs[alreadyRandomIndex[2]]);
        dailyQuests.Clear();
        for (int i = 0; i < 3; i++)
        {
            // This overload copies only the amount, description and coin reward; Name,
            // VelrolorPoint and QuestLevel keep their defaults.
            Quest temp = new Quest(questDefTemps[i].eventType,questDefTemps[i].questType);
            temp.Amount = questDefTemps[i].questAmount;
            temp.Description = questDefTemps[i].description;
            temp.CoinReward = questDefTemps[i].coinReward;
            dailyQuests.Add(temp);
        }
        questDay = DateTime.Today;
    }

    public List<Quest> DailyQuests { get => dailyQuests;}
    public DateTime QuestDay { get => questDay; }
    public int DailyQuestEarning { get => dailyQuestEarning; set => dailyQuestEarning = value; }
}
/// <summary>
/// CreateAssetMenu adds a QuestData entry to the editor's Create menu, so each tier can be made as
/// an asset.
/// </summary>
[CreateAssetMenu(fileName ="QuestData",menuName ="QuestData",order = 1)] public class QuestData : ScriptableObject {

    public List<QuestDef> questDefs = new List<QuestDef>();
	
}
