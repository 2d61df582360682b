/*
 * The start: builds the game's scene 0 and plays it by mouse commands typed on standard input, one a
 * line, printing the screen after each: click X Y, drag X1 Y1 X2 Y2 ..., wait S (world coordinates,
 * seconds).
 */
using System;

Play.Start();
Console.Write(Play.View());
string line;
while((line = Console.ReadLine()) != null) {
    if(Play.Run(line)) {
        Console.Write(Play.View());
    }
}
