namespace PrivoNia
{
	// TWGraph.graphtype of the drawing graphs, as stored in the drawing file; 41 and 42 are the
	// use types of the column and wall size tags.
	public enum EGraphType
	{
		gt_GWall = 1,
		gt_Gcolumn = 2,
		gt_GSreinforce = 6,
		gt_GBreinforce = 7,
		gt_GDescribe = 8,
		gt_GLineSeg = 9,
		gt_GBeamSect = 10,
		gt_GLinInterval = 11,
		gt_CraInterval = 12,
		gt_GEdgeAxis = 13,
		gt_GArcSeg = 14,
		gt_ContBeam = 16,
		gt_ContSlab = 17,
		gt_SlabThick = 18,
		gt_SlabHeigh = 19,
		gt_GEdge = 20,
		gt_ConForce = 21,
		gt_GraphGroup = 22,
		gt_GCircle = 23,
		gt_CirInterval = 24,
		gt_GDot = 26,
		gt_GPolygon = 27,
		gt_GDonut = 28,
		MakeColTag1 = 41,
		PreMakeWall = 42
	}

	public static class WGraphType
	{
		public const sbyte G_SLABHEIGH = 19;
		public const sbyte G_GRAPHEDGE = 20;
		public const sbyte G_JBRICK = 29;
		public const sbyte G_JBEAM = 30;
	}

	public enum EPMType
	{
		emPM_SLABTHICKTEXT = 18,
		emPM_SLABHEIGHT = 19
	}

	// Graph types of the first beam of a continuous beam (3 major, 4 second beam) and of the
	// coupling beam forces.
	public enum TGLBDEF
	{
		EN_CARRYBEAM = 3,
		EN_SINGLEBEAM = 4,
		EN_DJ = 21
	}

	// Section code of a beam span (TGBBeam.GetBeamSect): 1 rectangle, 12 to 18 the shaped ones.
	public enum BeamType
	{
		R = 1,
		U = 12,
		V = 13,
		W = 14,
		X = 15,
		Y = 16,
		Z = 18
	}

	public static class TConst
	{
		// TGBContBeam.m_chBeamType of a coupling beam.
		public const sbyte LLB = 1;
	}

	// TWGraphGroup.m_chBeamType of the major beams.
	public enum EWBeamType
	{
		em_major = 3
	}

	public static class DrawFlag
	{
		public const int SETBACK = 1;
		public const int UPBACK = 2;
	}
}
