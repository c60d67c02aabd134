/*
 * Keeps a set of daily quests, one per parent transform, each spawned from a weighted prefab table
 * so that no two share a group. On start it restores the saved quests, then replaces them all when
 * a new game day has begun, resetting daily stats and saving. Gold and gem changes refresh every
 * quest, and a claimed quest is refreshed and saved. Saved state is a count plus, per index, a
 * type name under keys such as DailyQuests.Quest_0.type, and each quest writes its own fields
 * under the same prefix.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using static BrivaVia.Lantelin;

public class DailyQuestManager : MonoBehaviour
{
    /// <summary>
    /// Live quest instances; index i matches questParents[i] and the save slot DailyQuests.Quest_i.
    /// </summary>
    private List<AbstractQuest> quests = new List<AbstractQuest>();
    public Transform[] questParents;
    public WeightedQuest[] questWeightedPrefabs;
    private BrivaVia.WeightedRandom<AbstractQuest> wrQuests = new BrivaVia.WeightedRandom<AbstractQuest>();

    private bool initialized;

    /// <summary>
    /// Runs once. Loading can come before the weights are set because Load picks prefabs by type
    /// rather than by weight.
    /// </summary>
    private void Initialize()
    {   
        if (!initialized)
        {
            Load();
            wrQuests.SetWeights(questWeightedPrefabs);
            initialized = true;
        }
    }

    private void Start()
    {
        Initialize();

        // Runs after Initialize so that on a new day the just-loaded quests are the ones disposed
        // and replaced.
        CheckForNewQuests();

        Currency.Gold.CurrencyChanged += RefreshQuests;
        Currency.Gems.CurrencyChanged += RefreshQuests;
    }

    private void OnDestroy()
    {
        if (Currency != null && Currency.Gold != null)
        {
            Currency.Gold.CurrencyChanged -= RefreshQuests;
        }
        if (Currency != null && Currency.Gems != null)
        {
            Currency.Gems.CurrencyChanged -= RefreshQuests;
        }
    }

    private void RefreshQuests()
    {
        foreach (var item in quests)
        {
            item.Refresh();
        }
    }

    private void CheckForNewQuests()
    {
        if (NextTimeChecker.Quests_Hours.IsNextGameDay())
        {
            NextTimeChecker.Quests_Hours.SetCheckAtNow();
            RenewQuests();
        }
    }

    private void RenewQuests()
    {
        // Old quests go first so that the group check below only sees this day's picks.
        DisposeOldQuests();
        Stats.ResetDaily();

        for (int i = 0; i < questParents.Length; i++)
        {
            var quest = FabricateQuest(GetNextAllowedQuestPrefab(), questParents[i]);
            quests.Add(quest);
            quest.Refresh();
        }

        Save();
    }

    private AbstractQuest GetNextAllowedQuestPrefab()
    {
        AbstractQuest quest;
        int groupID;

        do
        {
            quest = wrQuests.Next();
            // Redraws until the group is unused. The quests list grows as the loop in RenewQuests
            // runs, so each slot gets a distinct group.
            groupID = Google2u.Quests.Instance.GetRow(quest.type)._Group;            
        }
        while (QuestGroupAlreadyExists(groupID));

        return quest;
    }

    private bool QuestGroupAlreadyExists(int groupID)
    {
        foreach (var quest in quests)
        {
            if (quest.Group == groupID)
            {
                return true;
            }
        }

        return false;
    }

    private void DisposeOldQuests()
    {
        foreach (var item in quests)
        {
            item.QuestClaimedEvent -= HandleQuestClaimedEvent;
            item.Dispose();
            Destroy(item.gameObject);
        }

        quests.Clear();
    }

    private AbstractQuest FabricateQuest(AbstractQuest questPrefab, Transform questParent)
    {
        // Each instance is subscribed here, and DisposeOldQuests unsubscribes it before destroying
        // it.
        var quest = Instantiate(questPrefab.gameObject).GetComponent<AbstractQuest>();
        quest.QuestClaimedEvent += HandleQuestClaimedEvent;

        var questTransform = quest.transform;
        questTransform.SetParent(questParent, false);
        questTransform.localPosition = Vector3.zero;

        return quest;
    }

    private void HandleQuestClaimedEvent(AbstractQuest quest)
    {
        quest.Refresh();
        Save();
    }

    private AbstractQuest GetQuestPrefab(Google2u.Quests.rowIds type)
    {
        foreach (var item in questWeightedPrefabs)
        {
            if (item.item.type == type)
            {
                return item.item;
            }
        }

        return null;
    }

    public bool IsAnyQuestReadyToBeClaimed()
    {
        foreach (var item in quests)
        {
            if (item.IsReadyToClaim)
            {
                return true;
            }
        }

        return false;
    }
    
    private void Save()
    {
        Saver.Game.Save<int>(quests.Count, "DailyQuests.count");

        for (int i = 0; i < quests.Count; i++)
        {
            string tagPrefix = "DailyQuests.Quest_" + i + ".";

            Saver.Game.Save<string>(quests[i].type.ToString(), tagPrefix + "type");

            quests[i].Save(tagPrefix);
        }
    }
    
    private void Load()
    {
        int count = 0;
        if (Saver.Game.Exists("DailyQuests.count"))
        {
            count = Saver.Game.Load<int>("DailyQuests.count");
        }

        for (int i = 0; i < count; i++)
        {
            string tagPrefix = "DailyQuests.Quest_" + i + ".";

            // Enum.Parse throws if the stored name is not a member of rowIds, and the saved count
            // must not exceed questParents.Length, since each quest is parented by index.
            var questType = (Google2u.Quests.rowIds)Enum.Parse(typeof(Google2u.Quests.rowIds), Saver.Game.Load<string>(tagPrefix + "type"));
            var questPrefab = GetQuestPrefab(questType);
            var quest = FabricateQuest(questPrefab, questParents[i]);
            quest.Load(tagPrefix);
            quests.Add(quest);
            quest.Refresh();
        }
    }
}
