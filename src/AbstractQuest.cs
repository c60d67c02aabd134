/*
 * Base behaviour for a quest card: each concrete quest supplies OnInitialize and IsCompleted,
 * while this class rolls a target amount and a gold or gems reward from the quest's data row,
 * draws them into its QuestUI, pays out on a claim tap and saves its state. Initialize runs its
 * body only once, so whichever of Start, Refresh, Save or Load runs first does the rolling. Load
 * then overwrites the rolled values with any saved ones, and a successful claim raises
 * QuestClaimedEvent for listeners.
 */
using UnityEngine;
using BrivaVia;
using static BrivaVia.Lantelin;
using UnityEngine.Analytics;
using System.Collections.Generic;

abstract public class AbstractQuest : MonoBehaviour
{
    /// <summary>
    /// Selects the data row that supplies every min and max limit, the reward type, the description
    /// format and the group.
    /// </summary>
    public Google2u.Quests.rowIds type;

    private QuestUI ui;
    private Google2u.QuestsRow dataRow;

    private int amount;

    /// <summary>
    /// Size of the payout; rewardWithGems decides whether ClaimReward adds it to gems or to gold.
    /// </summary>
    private int reward;
    private bool rewardWithGems;

    /// <summary>
    /// Set once the reward is paid; together with IsCompleted it decides IsReadyToClaim.
    /// </summary>
    private bool claimed;

    /// <summary>
    /// Guards Initialize so the random roll happens only once per instance.
    /// </summary>
    private bool initialized;

    abstract protected void OnInitialize();
    public abstract bool IsCompleted();

    public event System.Action<AbstractQuest> QuestClaimedEvent;

    /// <summary>
    /// Member names must match the data row's _RewardType text exactly, because QuestRewardType
    /// parses it with Enum.Parse, which throws on any other text.
    /// </summary>
    private enum REWARD_TYPE
    {
        BOTH,
        GOLD,
        GEMS,
    };

    /// <summary>
    /// Fetched on first access and subscribed to ClaimTappedEvent at that moment, so claim taps
    /// reach ClaimReward only after something, normally Refresh, has read UI.
    /// </summary>
    protected QuestUI UI
    {
        get
        {
            if (ui == null)
            {
                ui = GetComponent<QuestUI>();
                ui.ClaimTappedEvent += ClaimReward;
            }
            return ui;
        }
    }

    /// <summary>
    /// Cached after the first lookup, so changing type afterwards does not switch rows.
    /// </summary>
    private Google2u.QuestsRow DataRow
    {
        get
        {
            if (dataRow == null)
                dataRow = Google2u.Quests.Instance.GetRow(type);

            return dataRow;
        }
    }

    private int QuestMinAmount
    {
        get { return DataRow._MinAmount; }
    }

    private int QuestMaxAmount
    {
        get { return DataRow._MaxAmount; }
    }

    private int QuestMinRewardGems
    {
        get { return DataRow._MinRewardGems; }
    }

    private int QuestMaxRewardGems
    {
        get { return DataRow._MaxRewardGems; }
    }

    private int QuestMinRewardGold
    {
        get { return DataRow._MinRewardGold; }
    }

    private int QuestMaxRewardGold
    {
        get { return DataRow._MaxRewardGold; }
    }

    private REWARD_TYPE QuestRewardType
    {
        get { return (REWARD_TYPE)System.Enum.Parse(typeof(REWARD_TYPE), DataRow._RewardType); }
    }

    private string Description
    {
        get { return DataRow._Description; }
    }

    protected int Amount
    {
        get
        {
            return amount;
        }
        private set
        {
            amount = value;
        }
    }

    public int Group
    {
        get
        {
            return DataRow._Group;
        }
    }

    public bool IsReadyToClaim
    {
        get
        {
            return IsCompleted() && !claimed;
        }
    }

    private void Initialize()
    {
        if (!initialized)
        {
            // Integer Random.Range excludes its upper bound, hence the +1: min 3 and max 5 yield
            // 3, 4 or 5.
            Amount = Random.Range(QuestMinAmount, QuestMaxAmount + 1);

            // GEMS always pays gems and BOTH picks gems about half the time; any other parsed type
            // pays gold.
            if (QuestRewardType == REWARD_TYPE.GEMS || (QuestRewardType == REWARD_TYPE.BOTH && Random.value < 0.5f))
            {
                rewardWithGems = true;
                reward = Random.Range(QuestMinRewardGems, QuestMaxRewardGems + 1);
            }
            else
            {
                rewardWithGems = false;
                reward = Random.Range(QuestMinRewardGold, QuestMaxRewardGold + 1);
            }

            // Runs after Amount and reward are rolled but before Load applies saved values.
            OnInitialize();

            initialized = true;
        }
    }

    void Start()
    {
        Initialize();
    }

    public virtual void Dispose()
    {
    }

    public virtual void Refresh()
    {
        Initialize();

        if (rewardWithGems)
        {
            UI.rewardGems.SetActive(true);
            UI.rewardGold.SetActive(false);
            UI.rewardGemsText.text = "" + reward;
        }
        else
        {
            UI.rewardGems.SetActive(false);
            UI.rewardGold.SetActive(true);
            UI.rewardGoldText.text = "" + reward;
        }

        // Description is a format string whose {0} receives Amount.
        UI.descriptionText.text = string.Format(Description, Amount);

        // While the quest is ready to claim, the description hides and the button and claim text
        // show; before and after that the description shows, and claimedObject appears once
        // claimed.
        UI.descriptionText.gameObject.SetActive(!IsReadyToClaim);
        UI.claimButton.interactable = IsReadyToClaim;
        UI.claimText.SetActive(IsReadyToClaim);
        UI.claimedObject.SetActive(claimed);
    }

    private void ClaimReward()
    {
        // Repeated taps do nothing after the first payout, because claimed then makes
        // IsReadyToClaim false.
        if (IsReadyToClaim)
        {
            if (rewardWithGems)
            {
                Lantelin.Currency.Gems.Amount += reward;
                RewardPanel.Instance.ShowGems(reward, "Loot");
                Analytics.CustomEvent("Gems.Source.Quest", new Dictionary<string, object>
                    {
                        {"Amount", reward}
                    });
            }
            else
            {
                Lantelin.Currency.Gold.Amount += reward;
                RewardPanel.Instance.ShowGold(reward, "Loot");

                Analytics.CustomEvent("Gold.Source.Quest", new Dictionary<string, object>
                    {
                        {"Amount", reward}
                    });
            }

            claimed = true;

            if (QuestClaimedEvent != null)
                QuestClaimedEvent(this);
        }
    }

    /// <summary>
    /// Keys are tagPrefix plus a field name, so each quest needs its own prefix to keep from
    /// overwriting another quest's values.
    /// </summary>
    public virtual void Save(string tagPrefix)
    {
        Initialize();

        Saver.Game.Save(claimed, tagPrefix + "claimed");
        Saver.Game.Save(amount, tagPrefix + "amount");
        Saver.Game.Save(reward, tagPrefix + "reward");
        Saver.Game.Save(rewardWithGems, tagPrefix + "rewardWithGems");
    }

    /// <summary>
    /// Each value is restored only if its key exists; a missing key keeps the value Initialize just
    /// rolled, so a save holding only some keys yields a mix of saved and freshly rolled fields.
    /// </summary>
    public virtual void Load(string tagPrefix)
    {
        Initialize();

        string claimedTag = tagPrefix + "claimed";
        if (Saver.Game.Exists(claimedTag))
            claimed = Saver.Game.Load<bool>(claimedTag);

        string amountTag = tagPrefix + "amount";
        if (Saver.Game.Exists(amountTag))
            amount = Saver.Game.Load<int>(amountTag);

        string rewardTag = tagPrefix + "reward";
        if (Saver.Game.Exists(rewardTag))
            reward = Saver.Game.Load<int>(rewardTag);

        string rewardWithGemsTag = tagPrefix + "rewardWithGems";
        if (Saver.Game.Exists(rewardWithGemsTag))
            rewardWithGems = Saver.Game.Load<bool>(rewardWithGemsTag);
    }
}
