/* Stand-in for the host's native grid reader micapsBaseA.dll: reads a diamond 4 grid file (text)
 * into the block the plug-in reads. [0] is 1 when read and -1 when the file can't be read,
 * [1] columns, [2] rows, [3] start lon, [4] start lat, [5] end lon, [6] end lat, [7] lon step,
 * [8] lat step, the values row by row from [11]. The caller never frees the block. Backslashes in
 * the name are read as path separators, as the host's Windows reader does. */
#include <stdio.h>
#include <stdlib.h>
#include <string.h>

static float failed = -1;

float *readMicaps4(const char *filename)
{
    char line[1024], kind[32], path[4096];
    float h[19];
    int i, n;
    float *block;
    FILE *f;
    for (i = 0; filename[i] != 0 && i < (int)sizeof path - 1; i++)
        path[i] = filename[i] == '\\' ? '/' : filename[i];
    path[i] = 0;
    f = fopen(path, "r");
    if (f == NULL)
        return &failed;
    if (fgets(line, sizeof line, f) == NULL || sscanf(line, "diamond %31s", kind) != 1 || strcmp(kind, "4") != 0)
    {
        fclose(f);
        return &failed;
    }
    /* year month day hour lead level lonStep latStep startLon endLon startLat endLat
       columns rows contourStep contourStart contourEnd smooth bold */
    for (i = 0; i < 19; i++)
        if (fscanf(f, "%f", &h[i]) != 1)
        {
            fclose(f);
            return &failed;
        }
    n = (int)h[12] * (int)h[13];
    block = calloc(11 + (n > 0 ? n : 0), sizeof(float));
    block[0] = 1;
    block[1] = h[12];
    block[2] = h[13];
    block[3] = h[8];
    block[4] = h[10];
    block[5] = h[9];
    block[6] = h[11];
    block[7] = h[6];
    block[8] = h[7];
    for (i = 0; i < n; i++)
        if (fscanf(f, "%f", &block[11 + i]) != 1)
        {
            free(block);
            fclose(f);
            return &failed;
        }
    fclose(f);
    return block;
}
