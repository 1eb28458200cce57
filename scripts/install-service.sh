#!/bin/bash
# Installs TimeCheckDataProcessService the way its setup does, in place of Mono's installutil: installutil rejects the
# /INSTALLDIR=... /sourceDir=... arguments that ProjectInstaller's Context reads (and Mono's InstallContext lowercases
# the values it parses), so this script does installutil's part: it copies the built service into INSTALLDIR, creates
# the ProjectInstaller with those two context parameters and calls Install, then Commit (Rollback if Install fails),
# and reports their exceptions as installutil does. Install copies the site's web.config DBConnection (web.config
# beside the setup folder) into INSTALLDIR/TimeCheckDataProcessService.exe.config; Commit writes DataFilePath.txt into
# the setup folder, then sets the folder's NTFS rights, which fails on Linux (reported, as the code has no check).
# It then registers the product's two other services, which are not in this project, as their setups would: a copy of each
# one's stand-in config (stubs/CollectRawDataService, stubs/ReportSchedular) goes into INSTALLDIR/<service>/, and its path
# into a .txt in that service's setup folder beside SETUPDIR, where TA_UI_Database_Configuration.aspx looks for it.
#   usage: scripts/install-service.sh INSTALLDIR SETUPDIR     e.g. .run/install web/TimecheckDataProcessSetup
# Then: SERVICE_DIR=INSTALLDIR NO_BUILD=1 scripts/service.sh runs the installed copy.
set -e
ROOT=$(cd "$(dirname "$0")/.." && pwd)
[ $# = 2 ] || { echo "usage: $0 INSTALLDIR SETUPDIR (the folder beside the site's web.config)"; exit 2; }
mkdir -p "$1" "$2"
INSTALLDIR=$(cd "$1" && pwd)
SOURCEDIR=$(cd "$2" && pwd)/
[ "$NO_BUILD" = 1 ] || dotnet build "$ROOT/service/TimeCheckDataProcessService.csproj" -v q -nologo
cp -r "$ROOT/service/bin/." "$INSTALLDIR/"
TMP=$(mktemp -d)
trap 'rm -rf "$TMP"' EXIT
cat >"$TMP/Install.cs" <<'CS'
using System;
using System.Collections;
using System.Configuration.Install;
static class InstallService
{
    static int Main(string[] args)
    {
        Installer installer = (Installer)Activator.CreateInstance(System.Reflection.Assembly.LoadFrom(args[0]).GetType("TimecheckDataProcess.ProjectInstaller"));
        installer.Context = new InstallContext(args[1], new string[0]);
        installer.Context.Parameters["INSTALLDIR"] = args[2];
        installer.Context.Parameters["sourceDir"] = args[3];
        Hashtable state = new Hashtable();
        try
        {
            installer.Install(state);
            Console.WriteLine("Install phase completed: " + installer.Context.Parameters["INSTALLDIR"]);
        }
        catch (Exception ex)
        {
            Console.WriteLine("An exception occurred during the Install phase: " + ex.GetType() + ": " + ex.Message);
            installer.Rollback(state);
            return 1;
        }
        try
        {
            installer.Commit(state);
            Console.WriteLine("Commit phase completed.");
        }
        catch (Exception ex)
        {
            Console.WriteLine("An exception occurred during the Commit phase: " + ex.GetType() + ": " + ex.Message);
        }
        return 0;
    }
}
CS
mcs -nologo -out:"$TMP/Install.exe" -r:System.Configuration.Install "$TMP/Install.cs"
mono "$TMP/Install.exe" "$INSTALLDIR/TimeCheckDataProcessService.exe" "$INSTALLDIR/install.log" "$INSTALLDIR" "$SOURCEDIR"
for s in CollectRawData:CollectRawDataService EmailScheduler:ReportSchedular; do
  mkdir -p "$INSTALLDIR/${s#*:}"
  cp "$ROOT/stubs/${s#*:}/${s#*:}.exe.config" "$INSTALLDIR/${s#*:}/"
  echo "$INSTALLDIR/${s#*:}/${s#*:}.exe.config" >"$(dirname "$SOURCEDIR")/Timecheck${s%%:*}Setup/${s%%:*}FilePath.txt"
done
echo "config: $INSTALLDIR/TimeCheckDataProcessService.exe.config; $(cat "$SOURCEDIR/DataFilePath.txt" 2>/dev/null | sed 's/^/DataFilePath.txt: /')"
