/// <summary>
/// The levels, one map each in the editor's save format: "x_z_type_angle_start," for every piece
/// (type 0 tree, 1 normal, 2 red, 3 yellow, 4 green). Lamps stand in their solved angle.
/// </summary>
public class level_map {

	public string[] map_created = {
		// remove the normal lamp that turns the beam away
		"10_8_1_0_1,10_11_1_90_0,10_14_0_0_0,",
		// turn the red lamp toward the tree
		"10_8_1_0_1,10_12_2_90_0,7_12_0_0_0,",
		// the green lamp passes the beam on; turn the yellow one
		"10_8_1_0_1,10_11_4_270_0,13_11_3_0_0,13_14_0_0_0,",
	};

	public string getMap(int level)
	{
		// Wraps past the last map, as animBegin does with the traps.
		return map_created[level % map_created.Length];
	}
}
