// Starts the papers server replacement: dotnet run -- [port] [data folder]
using System;
using System.Threading;

int port = args.Length > 0 ? int.Parse(args[0]) : 8080;
string data = args.Length > 1 ? args[1] : "stubs/papers-server/data";
using var server = new PapersServer.PapersServer(data, port);
server.Start();
Console.WriteLine("papers server on port " + port + " with the data in " + data);
Thread.Sleep(Timeout.Infinite);
