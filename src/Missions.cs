/// <summary>
/// Defines a static table of missions, each a title, a goal count and two flags, where a mission is
/// identified by its position in the array. The goal is 1 for most entries and larger where the
/// title asks for repeats, such as 10 for blasting 10 rows in one game. Titles write thousands with
/// a dot, as in 2.000. MissionInfo is a struct, so copying an element out of the table copies its
/// values.
/// </summary>
public struct MissionInfo
{
	/// <summary>
	/// Title text, with \n marking where it breaks onto a new line.
	/// </summary>
	public string title;
	/// <summary>
	/// Target count, such as 3 for using 3 purple special balls in one game and 1 for a
	/// single-event mission.
	/// </summary>
	public int goal;
	/// <summary>
	/// True on almost every entry; only the missions for using 5 Unscrews and for finishing 3 games
	/// in a row with 25 balls set it to false.
	/// </summary>
	public bool reset;
	public bool hasTutorial;

	public MissionInfo(string title, int goal, bool reset, bool hasTutorial)
	{
		this.title = title;
		this.goal = goal;
		this.reset = reset;
		this.hasTutorial = hasTutorial;
	}
}

public class Missions
{
	public const int perLevel = 3;

	/// <summary>
	/// Entries are told apart by index, not by title: "Get a 4x multiplier" appears twice, once
	/// with hasTutorial true and once with it false, so a lookup by title would find only the
	/// first. The array is public and static, so any code can replace its entries.
	/// </summary>
	public static MissionInfo[] info = new MissionInfo[]
	{
		new MissionInfo("Blast a horizontal row", 1, true, false),
		new MissionInfo("Slide 3 squares at once", 1, true, false),
		new MissionInfo("Blast a vertical row", 1, true, false),
		new MissionInfo("Blast a diagonal row", 1, true, false),
		new MissionInfo("Blast a row containing a bomb", 1, true, false),
		new MissionInfo("Blast a row by sliding a square", 1, true, false),
		new MissionInfo("Blast a row containing a screw", 1, true, false),
		new MissionInfo("Blast a row of 6 yellow balls", 1, true, false),
		new MissionInfo("Blast a row by changing\nthe color of a ball", 1, true, false),
		new MissionInfo("Blast a row of 6 purple balls", 1, true, false),
		new MissionInfo("Blast a row by rotating a square", 1, true, false),
		new MissionInfo("Score 2.000 or higher", 1, true, false),
		new MissionInfo("Score 3.500 or higher", 1, true, false),
		new MissionInfo("Use 3 purple special balls\nin one game", 3, true, false),
		new MissionInfo("Blast 3 rows of six\nyellow balls in one game", 3, true, false),
		new MissionInfo("Blast 3 rows of six\npurple balls in one game", 3, true, false),
		new MissionInfo("Score 5.000", 1, true, false),
		new MissionInfo("Use 3 yellow special\nballs in one game", 3, true, false),
		new MissionInfo("Blast 10 rows in one game", 10, true, false),
		new MissionInfo("Score 6.500 or higher", 1, true, false),
		new MissionInfo("Blast a row of 7 purple balls", 1, true, false),
		new MissionInfo("Score 8.000 or higher", 1, true, false),
		new MissionInfo("Blast a row of 7 yellow balls", 1, true, false),
		new MissionInfo("Use an unscrew burst", 1, true, false),
		new MissionInfo("Blast a row containing\na bomb and a screw", 1, true, false),
		new MissionInfo("Blast a bomb\nwith its timer on 1", 1, true, false),
		new MissionInfo("Get a x2 multiplier", 1, true, false),
		new MissionInfo("Blast 10 rows of 6 balls\nor more in one game", 10, true, false),
		new MissionInfo("Get a score of 10.000\nor higher", 1, true, true),
		new MissionInfo("Finish a game\nusing all 25 balls", 1, true, false),
		new MissionInfo("Use 10 purple special\nballs in one game", 10, true, false),
		new MissionInfo("Have 36 balls in play\nwithout blasting a row", 1, true, true),
		new MissionInfo("Use 5 Unscrews", 5, false, false),
		new MissionInfo("Finish 3 games in a row\nusing 25 balls", 3, false, false),
		new MissionInfo("Get a 3x multiplier", 1, true, false),
		new MissionInfo("Get a score of 12.000\nor higher", 1, true, false),
		new MissionInfo("Have less than 18 balls\nin play at one time", 1, true, true),
		new MissionInfo("Use 1 Defuse burst", 1, true, false),
		new MissionInfo("Create a yellow power square", 1, true, false),
		new MissionInfo("Create a purple power square", 1, true, false),
		new MissionInfo("Get a score of 14.000\nor higher", 1, true, false),
		new MissionInfo("Blast a row of 8 purple balls", 1, true, false),
		new MissionInfo("Blast a row of 8 yellow balls", 1, true, false),
		new MissionInfo("Get a score of 16.000\nor higher", 1, true, true),
		new MissionInfo("Make a 2x combo blast", 1, true, true),
		new MissionInfo("Have a purple and a yellow\npower square for one turn", 1, true, false),
		new MissionInfo("Use 1 Defuse and 1 Unscrew\nburst in one game", 3, true, false),
		new MissionInfo("Finish a game with 25 balls\nwithout using special balls", 1, true, false),
		new MissionInfo("Have less than 14 balls\nin play at one time", 1, true, true),
		new MissionInfo("Get a score of 18.000\nor higher", 1, true, false),
		new MissionInfo("Get a 4x multiplier", 1, true, true),
		new MissionInfo("Get a score of\n20.000 or higher", 1, true, true),
		new MissionInfo("Make a 3x combo blast", 1, true, true),
		new MissionInfo("Finish a game without\nclearing screw balls", 1, true, false),
		new MissionInfo("Get a 5x multiplier", 1, true, false),
		new MissionInfo("Blast balls with the Super Finish boost", 1, true, false),
		new MissionInfo("Get a score of 22.000 or higher", 1, true, false),
		new MissionInfo("Blast a row containing only\npurple special balls", 1, true, true),
		new MissionInfo("Hold a power square for 3 turns ", 1, true, false),
		new MissionInfo("Blast a diagonal row of 8 balls", 1, true, false),
		new MissionInfo("Equip the Rewind boost", 1, true, false),
		new MissionInfo("Blast a row containing only yellow special balls", 1, true, false),
		new MissionInfo("Get a 4x multiplier", 1, true, false),
		new MissionInfo("Start a game with the Super Start burst", 1, true, false),
		new MissionInfo("Get a score of\n24.000 or higher", 1, true, false),
		new MissionInfo("Have less than 10 balls\nin play at one time", 1, true, true),
		new MissionInfo("Equip 3 bursts at once.", 1, true, false),
		new MissionInfo("Blast a row of\n6 special balls", 1, true, false),
		new MissionInfo("Create a yellow\nspecials power square", 1, true, false),
		new MissionInfo("Create a purple\nspecials power square", 1, true, false),
		new MissionInfo("Blast a row of 7 special balls", 1, true, false),
		new MissionInfo("Start a game with\nthe Extra Balls burst", 1, true, false),
		new MissionInfo("Make two 3x combo blast", 2, true, false),
		new MissionInfo("Get a score of\n26.000 or higher", 1, true, true),
		new MissionInfo("Finish a game using 35 balls", 1, true, false),
		new MissionInfo("Have 39 balls in play\nwithout blasting a row", 1, true, true),
		new MissionInfo("Get a score of 28.000 or higher", 1, true, false),
		new MissionInfo("Start a game with the\n+1 Multiplier Cooldown burst", 1, true, false),
		new MissionInfo("Blast a diagonal row\nof 8 special balls", 1, true, true),
		new MissionInfo("Make a 4x combo blast", 1, true, false),
		new MissionInfo("Start a game with the\n+10% coins boost", 1, true, false),
		new MissionInfo("Create an über power square", 1, true, false),
		new MissionInfo("Get a score of\n50.000 or higher", 1, true, true),
		new MissionInfo("Start a game with the\nMultiplier Maximizer boost", 1, true, false),
		new MissionInfo("Get a score of 100.000 or higher", 1, true, true),
		new MissionInfo("Start a game with\nthe 6x Multiplier boost", 1, true, false),
		new MissionInfo("Get a 6x multiplier", 1, true, true),
		new MissionInfo("Blast a row of 8 special balls", 1, true, true),
		new MissionInfo("Make a combo while\nhaving a 6x multiplier", 1, true, true),
		new MissionInfo("Get a score of 200.000 or higher", 1, true, true)
	};
}
