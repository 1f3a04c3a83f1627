// Stand-in for the Simple Health Bar asset's bar: it keeps the share of the bar that is filled.
using UnityEngine;

public class SimpleHealthBar : MonoBehaviour
{
	public float fill = 1f;

	public void UpdateBar(float currentValue, float maxValue)
	{
		fill = System.Math.Clamp(currentValue / maxValue, 0f, 1f);
	}
}
