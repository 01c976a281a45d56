/*
 * Tracks the player's spell energy and a row of up to six spell buttons. ModifyEnergy changes
 * energy when spells are cast or refunded, caps it at maxEnergy and calls SetEnergyToLevel.
 * SetEnergyToLevel marks each button available when energy covers its cost and moves the panel's
 * texture frame to show the level. UnlockSpell records a spell by its enum value and adds its
 * button in the first free slot, revealing the panel unless the scenario hides the UI.
 */
using UnityEngine;
using System;

public class Spells : MonoBehaviour {
	
	public GameObject SpellButton;
	private float screenEdgeLeft;
	private float screenEdgeBottom;
	private float spriteWidth = 140;
	private float spriteHeight = 58;
	private float spriteX;
	private float spriteY;
	private SpellButton[] spellButtons;
	private bool[] isSpellUnlocked;
	private int maxEnergy = 4;
	private int currentEnergy;
	
	private Scenario scenario;
	private Array magicSpells;
				
	private void Awake () {
		currentEnergy = 0;
		magicSpells = Enum.GetValues(typeof(MagicSpell));
		// One flag per MagicSpell value, indexed by the enum's integer value.
		isSpellUnlocked = new bool[magicSpells.Length];
		scenario = GameObject.Find("Scenario").GetComponent<Scenario>();
		spellButtons = new SpellButton[6];
		SetEnergyToLevel(0);
		renderer.enabled = false;
		transform.Find("DialogText").renderer.enabled = false;
		screenEdgeLeft = -(Screen.width - 800) * 0.5f;		
		screenEdgeBottom = -(Screen.height - 600) * 0.5f;
		// The panel is pinned to the bottom-left corner of the centred 800x600 area.
		transform.position = new Vector3(screenEdgeLeft + transform.localScale.x * 0.5f, screenEdgeBottom + transform.localScale.y *0.5f, transform.position.z);
	}
	
	public int GetCostOfSpell(MagicSpell magicSpell) {
		int energy = 0;
		// Any spell not listed here, such as None, costs 0.
		switch (magicSpell) {
			case MagicSpell.Freeze:
				energy = 2;
				break;			
			case MagicSpell.Teleport:
				energy = 2;
				break;
			case MagicSpell.Humble:
				energy = 2;
				break;
			case MagicSpell.Enrage:
				energy = 4;
				break;
			case MagicSpell.Revive:
				energy = 2;
				break;
			case MagicSpell.Upgrade:
				energy = 4;
				break;
		}
		return energy;
	}
	
	public void Cast(MagicSpell spell) {
		if (AudioUI.Instance) {
			AudioUI.Instance.Play(AudioEffectName.CastSpell);
		}
		// The cost is deducted before the scenario performs the spell.
		ModifyEnergy(-GetCostOfSpell(spell));
		scenario.CastSpell(spell);
	}
	
	public void ModifyEnergy(int amount) {
		currentEnergy += amount;
		// Energy is capped only from above; 3 + 2 gives 4.
		if (currentEnergy > maxEnergy) {
			currentEnergy = maxEnergy;
		}
		SetEnergyToLevel(currentEnergy);
	}
	
	public bool IsSpellUnlocked(MagicSpell spell) {
		return isSpellUnlocked[(int)spell];
	}
	
	public void UnlockSpell(MagicSpell spell) {
		isSpellUnlocked[(int)spell] = true;
		AddSpell(spell);
	}
	
	public void RefundSpell(MagicSpell spell) {
		ModifyEnergy(GetCostOfSpell(spell));
	}
	
	public void AddSpell(MagicSpell spell) {
		renderer.enabled = !scenario.HideUI();
		transform.Find("DialogText").renderer.enabled = !scenario.HideUI();
		float buttonRowStartX = transform.localScale.x - 17 + screenEdgeLeft;
		// The spell goes into the first empty slot; when all six are full, nothing is added.
		for (int index = 0; index < spellButtons.Length; index++) {
			if (spellButtons[index] == null) {
				// Each slot is one button width further right but pulled 16 units left per index
				// so the buttons overlap, and z grows 0.1 per index to layer them.
				Vector3 position = new Vector3(index * -16 + buttonRowStartX + SpellButton.transform.localScale.x * (index+0.5f), screenEdgeBottom + SpellButton.transform.localScale.y * 0.5f, SpellButton.transform.position.z + index*0.1f);
				spellButtons[index] = ((GameObject) Instantiate(SpellButton, position, SpellButton.transform.rotation)).GetComponent<SpellButton>();
				spellButtons[index].SetSpell(spell, index, this);
				spellButtons[index].gameObject.renderer.enabled = !scenario.HideUI();
				break;
			}
		}
	}
	
	public void SetEnergyToLevel(float level) {
		for (int index = 0; index < spellButtons.Length; index++) {
			if (spellButtons[index] != null) {
				if (level >= GetCostOfSpell(spellButtons[index].spell)) {
					spellButtons[index].SetAvailable(true);
				} else {
					spellButtons[index].SetAvailable(false);
				}
			}
		}
		// Energy frames are stacked 58 pixels apart down the texture; level 2 uses the strip
		// starting 116 pixels from the top.
		spriteY = level * spriteHeight;
		Mesh mesh = GetComponent<MeshFilter>().mesh;
		Vector2[] uv = new Vector2[mesh.uv.Length];
		Texture texture = renderer.material.mainTexture;
		// The UV y is measured from the bottom, so the top-down pixel offset is flipped, and
		// size.y is negative to step down from the frame's top.
		Vector2 position = new Vector2(spriteX / texture.width, 1 - spriteY / texture.height);
		Vector2 size = new Vector2(spriteWidth / texture.width, -spriteHeight / texture.height);
		// uv[0] and uv[3] take the frame's lower edge, and uv[1] and uv[2] its upper edge.
		uv[0] = position + new Vector2(size.x*0 ,size.y*1);
		uv[3] = position + new Vector2(size.x*1 ,size.y*1);
		uv[1] = position + new Vector2(size.x*0 ,size.y*0);
		uv[2] = position + new Vector2(size.x*1 ,size.y*0);
		mesh.uv = uv;
	}	
}
