/*
 * Base class for NPCs on tiles. Uncovering plays a male or female greeting, a tap calls the
 * subclass's ConversationStarted, and NPCSatisfied disposes the NPC. On disposal the subclass's
 * OnDispose hook runs before the object returns to the specials pool.
 */
using UnityEngine;

public abstract class NPC : MonoBehaviour {
	UncoverableStuff uStuff;
	UncoverableStuff UStuff {
    get {
      if (uStuff == null) {
        uStuff = GetComponent<UncoverableStuff>();
      }
      return uStuff;
    }
	}

  public bool male = true;

  #region StateMachine
	void SM_GotUncovered () {
    if (male) {
      AudioMaster.Instance.PlayHelloMale();
    } else {
      AudioMaster.Instance.PlayHelloFemale();
    }
  }

	void SM_StuffTapped() {
    ConversationStarted();
	}
  #endregion

	protected abstract void ConversationStarted();

  protected void NPCSatisfied() {
    UStuff.Dispose();
  }

	void SM_Dispose() {
    OnDispose();
		DungeonManager.Instance.SpecialsManager.DespawnSpecial(transform);
	}

  protected virtual void OnDispose() {

  }
}
