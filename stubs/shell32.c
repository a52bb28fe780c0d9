/*
 * Stand-in for ExtractIconEx of Windows' shell32.dll, built into libshell32.so, which Mono takes
 * for "shell32.dll" on Linux. icoutils' wrestool reads the icon groups of the file; an icon
 * handle under Mono is a libgdiplus bitmap, made here from the extracted .ico.
 */
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <unistd.h>

extern int GdipCreateBitmapFromFile(const unsigned short *filename, void **bitmap);

/* The file name in single quotes, for the shell. */
static char *quote(const char *s)
{
	char *quoted = malloc(strlen(s) * 4 + 3), *p = quoted;
	*p++ = '\'';
	for (; *s; s++) {
		if (*s == '\'') {
			memcpy(p, "'\\''", 4);
			p += 4;
		} else
			*p++ = *s;
	}
	strcpy(p, "'");
	return quoted;
}

/*
 * With index -1, the number of icon groups in file; with index i, group i as *large, and 1
 * (0 when there is no such group).
 */
int ExtractIconEx(const char *file, int index, void **large, void **small, int icons)
{
	char *name = quote(file), line[1024], group[1024] = "", command[8192];
	char ico[] = "/tmp/shell32-XXXXXX.ico";
	unsigned short wide[sizeof ico];
	int count = 0, i;

	snprintf(command, sizeof command, "wrestool -l --type=group_icon %s", name);
	FILE *list = popen(command, "r");
	while (list && fgets(line, sizeof line, list))
		if (count++ == index)
			strcpy(group, line);
	if (list)
		pclose(list);
	if (index < 0 || !*group) {
		free(name);
		return index < 0 ? count : 0;
	}

	/* "--type=14 --name=101 --language=1033 [type=group_icon ...]": the options pick the group */
	*strchr(group, '[') = '\0';
	close(mkstemps(ico, 4));
	snprintf(command, sizeof command, "wrestool -x %s -o %s %s", group, ico, name);
	free(name);
	if (system(command) != 0) {
		unlink(ico);
		return 0;
	}
	for (i = 0; i < (int)sizeof ico; i++)
		wide[i] = (unsigned char)ico[i];
	void *bitmap = NULL;
	int status = GdipCreateBitmapFromFile(wide, &bitmap);
	unlink(ico);
	if (status != 0)
		return 0;
	if (large)
		*large = bitmap;
	return 1;
}
