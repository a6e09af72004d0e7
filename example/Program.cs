// What a game does with the library: upload what an earlier run saved, then log at each level.
using System;
using Galletor.Framework.Log;

MLogger.InitServerLog(args.Length > 0 ? args[0] : "http://localhost:8080/log/", LogLevel.All);
MLogger.Init(LogLevel.All, new UnityConsoleLog());
MLogger.SetUid("player-42");
MLogger.Log("Game started");
MLogger.LogWarning("Low memory");
MLogger.LogError("Save failed");
MLogger.LogCustom("Level 3 reached");
MLogger.LogException(new InvalidOperationException("Missing asset"));
Console.WriteLine("Log folder: " + FileUtil.GetPath());
Console.WriteLine("Stored files: " + FileUtil.GetFileNumInDic());
