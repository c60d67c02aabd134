/*
 * An NPC that opens the lottery screen and passes NPCSatisfied as its callback, through which the
 * lottery can dispose this NPC.
 */
using UnityEngine;

public class LotteryGuy : NPC {
  protected override void ConversationStarted() {
    DungeonManager.Instance.Gui.lottery.Show(NPCSatisfied);
  }

  protected override void OnDispose() {
    
  }
}
