/*
 * Assigns spriteToSet to the given SpriteRenderer on launch, then finishes immediately.
 */
using UnityEngine;

public class SAS_SetSprite : Abstract_SAS_ScriptAction {

	public SpriteRenderer spriteRenderer;
	public Sprite spriteToSet;

	protected override void OnLaunch ()
	{
		spriteRenderer.sprite = spriteToSet;
		Done();
	}
}
