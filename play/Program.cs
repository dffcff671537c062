using System;

// Starts the game on the main menu, then plays one command a line from standard input until it ends.
// An optional first argument seeds Random, so that a run can be repeated.
Host.Start(args.Length > 0 ? int.Parse(args[0]) : (int?)null);
Host.Print();
string line;
while ((line = Console.ReadLine()) != null)
{
	if (line.Trim().Length > 0)
	{
		Host.Do(line);
		Host.Print();
	}
}
