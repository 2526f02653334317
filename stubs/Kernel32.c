/* Stand-in for the one Windows API function that RobotData calls (Kernel32.dll's GetDriveType),
   which Mono does not have. Built by stubs/BelneVel.KRCModel.csproj into libKernel32.so, which
   RobotData.dll.config maps Kernel32.dll to. An existing directory is a fixed drive. */
#include <sys/stat.h>

#define DRIVE_NO_ROOT_DIR 1
#define DRIVE_FIXED 3

int GetDriveType(const char *path)
{
	struct stat info;
	return stat(path, &info) == 0 && S_ISDIR(info.st_mode) ? DRIVE_FIXED : DRIVE_NO_ROOT_DIR;
}
