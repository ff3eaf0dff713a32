// Starts the portal replacement: dotnet run --project stubs/Portal [--urls http://localhost:5000]
// Favourites are kept in $PORTAL_STATE, else portal-state in the temporary folder.
using System;
using System.IO;

PortalServer.Build(args, Path.Combine(AppContext.BaseDirectory, "data"),
    Environment.GetEnvironmentVariable("PORTAL_STATE") ?? Path.Combine(Path.GetTempPath(), "portal-state")).Run();
