/*
 * Runs one artifact search at an anomaly for a squad. rStart links the finder to an anomaly if
 * none was assigned. Update then calls ArtFind on a repeating timer until the overall search time
 * runs out. ArtFind uses GetRandomArt to pick an artifact the finder's price limit allows, gives
 * it to SquadeFinder, lowers the anomaly's artifact count, and exposes every warrior in the squad
 * to radiation.
 */
using UnityEngine;

public class FindArt_Scripts : MonoBehaviour
{
	public int ArtMaxPrice;
	public GameObject AnomaliesNow;
	public GameObject SquadeFinder;
	public float TimetoFind = 30f;
	/// <summary>
	/// Time until the next ArtFind. The first attempt comes after 8 seconds, and Update resets this
	/// to 10 after each attempt.
	/// </summary>
	private float TimeToCatch = 8;

	public void rStart()
	{
		// Runs only when no anomaly was assigned. It takes the first object tagged "anomal" within
		// 0.5 units of the finder.
		if (!AnomaliesNow)
		{
			GameObject[] allAnomalies = GameObject.FindGameObjectsWithTag("anomal");
			for (int i = 0; i < allAnomalies.Length; i++)
			{
				float distance = Vector3.Distance(allAnomalies[i].transform.position, gameObject.transform.position);
				if (distance <= 0.5f)
				{
					AnomaliesNow = allAnomalies[i];
					// Setting i to the array length ends the loop after the first match.
					i = allAnomalies.Length;
				}
			}
		}
	}

	void ArtFind()
	{
		if (AnomaliesNow)
		{

			if (AnomaliesNow.GetComponent<Anomalies_Scripts>().ArtHave > 0)
			{

				// 999 marks "no artifact chosen". The loop below tries GetRandomArt up to 9 times
				// (i from 10 down to 2) and stops at the first affordable pick.
				int ArtId = 999;
				for (int i = 10; i > 1; i--)
				{
					ArtId = GetRandomArt();
					if (ArtId != 999)
					{
						i = 0;
					}
				}

				if ((ArtId != 999) && (Loader.msc.addItemToSquade(SquadeFinder, "Art", ArtId, 1)))
				{

					AnomaliesNow.GetComponent<Anomalies_Scripts>().ArtHave--;
					Loader.msc.SendFastMessage("<color=orange>" + Loader.msc.GetNowTime() + " " + Loader.lngc.EventsText[9] + "</color>\n" + Loader.lngc.EventsText[167] + " " + Loader.lngc.Items_Prefab.GetComponent<Items>().all_artifact[ArtId].Name);
				}
				if (SquadeFinder)
				{
					// Base dose is the anomaly's RadiationAdded plus 2 per player group level.
					// Each live warrior then subtracts its RadResist percent of RadiationAdded.
					// Example: RadiationAdded 10 and LevelGroup 3 give 16; with RadResist 50 the
					// warrior removes 5, so squad Radiation rises by 11, clamped to 0..100.
					int addRadiation = AnomaliesNow.GetComponent<Anomalies_Scripts>().RadiationAdded + (2 * Loader.lngc.MGC.GetComponent<Groups_Scripts>().LevelGroup);
					int ResRad = 0;
					for (int i = 0; i < SquadeFinder.GetComponent<Squade_Scripts>().Warriors.Length; i++)
					{
						if (SquadeFinder.GetComponent<Squade_Scripts>().Warriors[i])
						{
							ResRad = (SquadeFinder.GetComponent<Squade_Scripts>().Warriors[i].GetComponent<Warrior_Scripts>().RadResist * AnomaliesNow.GetComponent<Anomalies_Scripts>().RadiationAdded) / 100;
							SquadeFinder.GetComponent<Squade_Scripts>().Radiation = Mathf.Clamp(SquadeFinder.GetComponent<Squade_Scripts>().Radiation += (addRadiation - ResRad), 0, 100);
							SquadeFinder.GetComponent<Squade_Scripts>().checkToRad();
						}
					}
				}

			}
			else
			{
				Loader.msc.SendFastMessage("<color=orange>" + Loader.msc.GetNowTime() + " " + Loader.lngc.EventsText[9] + "</color>\n" + Loader.lngc.EventsText[168]);
				gameObject.GetComponent<Animator>().SetTrigger("end");
			}
		}
		else
		{
			Loader.msc.SendFastMessage("<color=orange>" + Loader.msc.GetNowTime() + " " + Loader.lngc.EventsText[9] + "</color>\n" + Loader.lngc.EventsText[169]);
			gameObject.GetComponent<Animator>().SetTrigger("end");
		}

	}

	/// <summary>
	/// Picks one random entry of the anomaly's ArtArrayId. It returns that id only if the
	/// artifact's Price is within ArtMaxPrice, and 999 otherwise.
	/// </summary>
	private int GetRandomArt()
	{
		int ArtId = 999;
		int RandomIndex = Random.Range(0, AnomaliesNow.GetComponent<Anomalies_Scripts>().ArtArrayId.Length);
		if (Loader.itmc.all_artifact[AnomaliesNow.GetComponent<Anomalies_Scripts>().ArtArrayId[RandomIndex]].Price <= ArtMaxPrice)
		{
			ArtId = AnomaliesNow.GetComponent<Anomalies_Scripts>().ArtArrayId[RandomIndex];
		}

		return ArtId;
	}

	void Update()
	{
		TimetoFind -= Time.deltaTime;
		TimeToCatch -= Time.deltaTime;
		if (TimeToCatch < 0)
		{
			TimeToCatch = 10;
			ArtFind();
		}
		if (TimetoFind <= 0)
		{
			gameObject.GetComponent<Animator>().SetTrigger("end");
		}
	}

	public void Destroyedfinder()
	{
		Destroy(gameObject);
	}
}
