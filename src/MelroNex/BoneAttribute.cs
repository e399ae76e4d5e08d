namespace MelroNex {
	/// <summary>
	/// Per-bone settings. When a use flag is set, the bone uses its own values instead of the ones
	/// passed to PhysicalBoneBase.DoUpdate.
	/// </summary>
	[System.Serializable]
	public class BoneAttribute {
		public bool useIndividualAttribute ;
		public float mass ;
		public float stiffness ;
		public float airFriction ;
		public bool useIndividualRadius ;
		public float radius ;
	}
}
