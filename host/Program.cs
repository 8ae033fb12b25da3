using System;

// The start: builds the first scene, then reads commands line by line (see Commands).
public static class Program {
	public static void Main() {
		Game.Start();
		string line;
		while((line = Console.ReadLine()) != null) {
			Console.WriteLine(Commands.Execute(line));
			if(line.Trim() == "quit")
				break;
		}
	}
}
