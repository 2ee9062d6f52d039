// The example: opens the game's Start scene and plays it by typed commands.
using System;
using UnityEngine.SceneManagement;

Host.Register();
SceneManager.LoadScene("Start");
Host.Command("wait 0.05");
Console.WriteLine("commands: click NAME, wait SECONDS, logout, quit");
string line;
while((line = Console.ReadLine()) != null && line.Trim() != "quit"){
	Host.Command(line);
}
