/*
 * Swaps a fish model's materials by type index: Awake makes sure the first child carries
 * FishJumpEvent, and Start applies matType through SetMatrialType.
 */
using UnityEngine;

public class FishMaterial : MonoBehaviour
{
	public int matType;

	public GameObject body;

	public GameObject fin;

	public int bodyIndex;

	public Material[] matBody;

	public Material[] matFin;

	public bool IsNewFish;

	public Material matShadow;

	private void Awake()
	{
		if (base.transform.GetChild(0).GetComponent<FishJumpEvent>() == null)
		{
			base.transform.GetChild(0).gameObject.AddComponent<FishJumpEvent>();
		}
	}

	private void Start()
	{
		this.SetMatrialType(this.matType);
	}

	/// <summary>
	/// New fish only react to type 2, which paints every slot with the shadow material; type 0
	/// keeps the current materials. With two or more body slots, bodyIndex ^ 1 picks the other of
	/// slots 0 and 1 for the fin material, so bodyIndex 1 puts the fin in slot 0.
	/// </summary>
	public void SetMatrialType(int type)
	{
		if (this.IsNewFish)
		{
			if (type == 2)
			{
				this.SetMatrialShadow();
			}
			return;
		}
		if (type == 0)
		{
			return;
		}
		this.matType = type;
		Material[] materials = this.body.GetComponent<Renderer>().materials;
		if (materials.Length > 1)
		{
			materials[this.bodyIndex] = this.matBody[type];
			materials[this.bodyIndex ^ 1] = this.matFin[type];
		}
		else
		{
			materials[this.bodyIndex] = this.matBody[type];
		}
		// Renderer.materials returns a copy, so the edited array must be assigned back.
		this.body.GetComponent<Renderer>().materials = materials;
		if (this.fin != null)
		{
			this.fin.GetComponent<Renderer>().material = this.matFin[type];
		}
	}

	private void SetMatrialShadow()
	{
		if (this.body != null)
		{
			Material[] materials = this.body.GetComponent<Renderer>().materials;
			for (int i = 0; i < materials.Length; i++)
			{
				materials[i] = this.matShadow;
			}
			this.body.GetComponent<Renderer>().materials = materials;
		}
		if (this.fin != null)
		{
			Material[] materials2 = this.fin.GetComponent<Renderer>().materials;
			for (int j = 0; j < materials2.Length; j++)
			{
				materials2[j] = this.matShadow;
			}
			this.fin.GetComponent<Renderer>().materials = materials2;
		}
	}
}
