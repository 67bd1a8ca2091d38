using UnityEngine;

/// <summary>
/// The ball's looks: one material per ball (named like "3_Red"); BallManager fills the map.
/// </summary>
public class BowlingBall : MonoBehaviour
{
	public Material[] ballMaterials;
	public int[] ballMaterialMap;
}
