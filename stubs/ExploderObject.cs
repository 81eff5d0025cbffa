// Stand-in for the mesh exploder asset's ExploderObject: Explode records each explosion with its settings; no mesh is cut.
using System.Collections.Generic;
using UnityEngine;

namespace Exploder
{
	public class ExploderObject : MonoBehaviour
	{
		public bool ExplodeSelf = true;
		public float Force = 30;
		public int TargetFragments = 30;
		public float Radius = 10;
		public bool UseForceVector;
		public readonly List<string> explosions = new List<string>();

		public void Explode()
		{
			string explosion = "explosion at " + transform.position + " force " + Force + " fragments " + TargetFragments + " radius " + Radius;
			explosions.Add(explosion);
			Engine.Log(explosion);
		}
	}
}
