using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Scrolling map of nearby stations, positioned by the distance travelled (currKM).
/// </summary>
public class MapStation : MonoBehaviour {
	
	
	public string kmData;
	
	public float radius = 100;
	
	public Transform trPlayer;
	
	public GameObject prefPointStation;
	
	public SpriteRenderer lineSpr, trainSpr;
	
	Vector3 vPosIcon, vPosPlayer;
	float dist;
	bool invert;
	Vector3 vPosTemp;
	
	
	public float currKM;
	
	public int station;
	
	bool activ;
	
	public bool saveData;
	
	[System.Serializable]
	public class Station
	{
		public string name;
		public Transform t;
		Vector3 vHide;
		public float km;
		
		public Station(float kmIn, string n, Transform tIn)
		{
			km = kmIn;
			name = n;
			t = tIn;
			
			vHide = new Vector3(50, 0, 0);
			
		}
		
		public void HideIcon()
		{
			t.localPosition = vHide;
		}
		
	}
	
	public Station[] stations;
	
	void Start()
	{
		vPosTemp = trPlayer.position;
		// kmData holds entries separated by '*', each "index|name|km"; the km value is parsed with
		// the current culture. Segments without '|', such as the start position that record mode
		// appends, are skipped.
		string[] d = System.Array.FindAll(kmData.Split('*'), e => e.Contains("|"));
		
		if(d.Length > 0)
			stations = new Station[d.Length];




		GameObject go = null;

		Vector3 pos = Vector3.zero;
		Quaternion rot = Quaternion.identity;

		for(int i = 0; i < d.Length; i++)
		{
			string[] ss = d[i].Split('|');


			
			go = Instantiate(prefPointStation, pos, rot) as GameObject;
			go.transform.parent = transform;
			
			
			go.GetComponent<IconStation>().SetName(ss[1]);
			stations[i] = new Station(System.Convert.ToSingle(ss[2]), ss[1], go.transform);
		}
		
	}
	
	public List<StationKM> listKM = new List<StationKM>();
	
	public int targetStations = 10;
	
	[System.Serializable]
	public class StationKM
	{
		public int st;
		public string nameStation;
		public float km;
	}
	
	public Vector3 vStartPlayer;
	
	void Update()
	{
		if(!Control.Stantion)
		{
		lineSpr.enabled = true;
		trainSpr.enabled = true;
		
		
		
		
		//здесь мы для каждого объекта пересчитываем позицию на основе пройденного растояния
		vPosPlayer = trPlayer.position;
		for(int i = 0; i < stations.Length; i++)
		{
			Station st = stations[i];
			//если мы прошли километры больше или меньше чем идут участки с станцией (+-)
			if(
				(st.km >= currKM && 
				(st.km - currKM) < radius) 
				||
				(st.km <= currKM && 
				(currKM - st.km) < radius)
				)
			{
				//высчитываем расстояние от 0 до 1 до станции пути. 0 - если мы проходим эту станцию
				float val = currKM / st.km;

				// Icon y is the distance to the station as a fraction of radius, positive ahead
				// and negative behind. For example, radius 100, km 350 and currKM 300 give 0.5.
				if(st.km > currKM)
				{
					val = (st.km - currKM) / radius;
					vPosIcon.y = val;
				}
				else
				{
					val = (currKM - st.km) / radius;
					vPosIcon.y = -val;
				}

				// Only y is ever set on vPosIcon; x and z stay 0.
				st.t.localPosition = vPosIcon;
			}
			else
				st.HideIcon();
			
		}
		}
		else
		{
			lineSpr.enabled = false;
			trainSpr.enabled = false;
			for(int i = 0; i < stations.Length; i++)
			{
				Station st = stations[i];
				
				st.HideIcon();
			}
			
		}
		// Distance keeps adding up at stations too.
		Distan();
	}

	
	void Distan()
	{
		if(activ)
		{
			// Adds the straight-line movement since the last frame, counting only after the first
			// AddKMST call.
			currKM += Vector3.Distance(trPlayer.position, vPosTemp);
			vPosTemp = trPlayer.position;
		}
		else
			vPosTemp = trPlayer.position;
	}
	
	/// <summary>
	/// Called per station. In record mode it logs each station's km and writes the level's file
	/// after targetStations entries; otherwise it counts stations and completes the level at
	/// targetStations.
	/// </summary>
	public void AddKMST(string n)
	{
		if(saveData)
		{
			if(!activ)
				vStartPlayer = trPlayer.localPosition;
			
			activ = true;
			
			StationKM kmst = new StationKM();
			kmst.km = currKM;
			kmst.st = station;
			kmst.nameStation = n;
			
			listKM.Add(kmst);
			
			station++;
			
			if(station == targetStations)
			{
				string sData = string.Empty;
				for(int i = 0; i < listKM.Count; i++)
				{
					sData += 
						listKM[i].st.ToString() + 
							"|" + 
								listKM[i].nameStation + 
									"|" + 
										listKM[i].km.ToString() + "*";
				}
				
				// The start position is appended after '-', with seven decimals.
				sData += "-" + vStartPlayer.ToString("F7");
				
				System.IO.File.WriteAllText(Application.loadedLevelName + ".txt", sData);
				
				listKM.Clear();
				
				station = 0;
				currKM = 0;
			}
		}
		else
		{
			activ = true;
			
			station++;
			
			if(station == targetStations)
			{
				currKM = 0;
				// Wraps to 1, not 0 as record mode does, and restarts the distance.
				station = 1;
				// The line's last station completes the level.
				Control.control.PauseCall();
			}
		}
	}
	
	public void Forw()
	{
		invert = false;
	}
	
	public void Back()
	{
		invert = true;
	}
}
