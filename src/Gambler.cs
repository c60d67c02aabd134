/*
 * An NPC whose conversation opens the gambler's wheel. It passes true only for the first
 * conversation since this NPC was created or last disposed.
 */
using UnityEngine;

public class Gambler : NPC {
  bool wheelInitialized = false;

  protected override void ConversationStarted() {
    DungeonManager.Instance.Gui.gamblersWheel.Show(!wheelInitialized);
    wheelInitialized = true;
  }

  protected override void OnDispose() {
    wheelInitialized = false;
  }
}
