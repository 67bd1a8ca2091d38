// Stand-in for DALTETEC's native utility binding (device display queries): not the vendor's code.
public static class DALTETECUtilityBinding
{
	public static bool IsRetinaDisplay() { return false; }
}
