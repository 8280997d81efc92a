// Stand-in for the road-building tool's marker component, SurfaceScript's parent: only the road
// settings that SurfaceScript reads (its material type and surface opacity).
using UnityEngine;

public enum RoadType { Diezel, Asphalt }

public class MarkerScript : MonoBehaviour
{
    public RoadObject objectScript = new RoadObject();
}

[System.Serializable]
public class RoadObject
{
    public RoadType materialType;
    public float surfaceOpacity = 1;
}
