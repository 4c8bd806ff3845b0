/*
 * Plain data component with inspector-set fields and no behaviour of its own.
 */
using UnityEngine;

public class Anomalies_Scripts : MonoBehaviour
{
	public int ArtHave;
	public int RadiationAdded;
	public Sprite Icon;
	public int[] ArtArrayId;
}
