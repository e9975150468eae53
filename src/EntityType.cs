namespace PrivoNia
{
	// TWGraph.graphtype of the load markers drawn on the plan; the point force is 38 (TCADPointForce).
	public enum EntityType
	{
		EntWPointMoment = 39
	}
}
