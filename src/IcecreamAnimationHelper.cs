using UnityEngine;

/// <summary>
/// Custom icecream animation helper.
/// </summary>
public class IcecreamAnimationHelper : MonoBehaviour
{
	[SerializeField]
	GameObject[] models;
	
	public IcecreamAnimationHelper()
	{
	}
	
	public void SetTaste(IcecreamContainerData data)
	{
		// Hidden models are coloured too, so a later SetAmount shows them already styled.
		foreach(GameObject model in models)
		{
			SetTextureForRenderer(model.renderer, data);
		}
	}

	/// <summary>
	/// Sets the amount.
	/// </summary>
	/// <param name='amount'>
	/// Number of scoops. 1 shows the first model, 2 the second and so on; 0 hides all models.
	/// </param>
	public void SetAmount(int amount)
	{
		if (models.Length <= 0)
		{
			return;
		}

		amount = Mathf.Clamp(amount, 0, models.Length);

		for (int i = 0; i < models.Length; ++i)
		{
			// Only the model at index amount-1 is shown; 0 or a negative amount hides all.
			if (amount > 0 && i == amount-1)
			{
				models[i].SetActive(true);
			}
			else
			{
				models[i].SetActive(false);
			}
		}
	}

	void SetTextureForRenderer(Renderer tasteRenderer, IcecreamContainerData data)
	{
		tasteRenderer.material.SetTexture("_Channel", IcecreamTextureHelper.GetContainerTypeTexture(data.ballType, data.tasteTypes.Length));
        // Set the colors
        for (int i = 0; i < data.tasteTypes.Length && i < 3; ++i)
		{
			tasteRenderer.material.SetColor("_Color" + (i + 1), IcecreamTextureHelper.GetTasteColor(data.tasteTypes[i]));
        }

        if (data.tasteTypes.Length == 1)
        {
            // if only 1 there is no mask so.. we need to copy it to both slots
            tasteRenderer.material.SetColor("_Color2", IcecreamTextureHelper.GetTasteColor(data.tasteTypes[0]));
        }

        // All three add-on slots are always written. Missing entries get the None texture, so
        // slots set by an earlier call are cleared. Entries past the third are ignored.
        for (int i = 0; i < 3; ++i)
		{
			AddOnSutffType addOnStuff = AddOnSutffType.None;
            
            if (i < data.addOnTypes.Length)
			{
				addOnStuff = data.addOnTypes[i];
			}
			
			tasteRenderer.material.SetTexture("_AddOn" + (i + 1), IcecreamTextureHelper.GetAddOnStuffTexture(addOnStuff));
		}
	}
}
