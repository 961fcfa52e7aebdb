/* Stand-in for TSCLib.dll, the native library of the TSC label printer that src/TSC2.cs imports.
 * The printer is a device and is not rebuilt: its port is a file. openport (name) opens
 * "<name>.prn" in the current directory for appending, and each call until closeport writes
 * the printer's command lines there, each ending in CR LF. A call while no port is open
 * writes nothing. Strings arrive as UTF-8 under Mono and are written as received. */
#include <stdarg.h>
#include <stdio.h>
#include <string.h>

static FILE *port;

static void writeline (const char *format, ...)
{
    va_list args;
    if (!port)
        return;
    va_start (args, format);
    vfprintf (port, format, args);
    va_end (args);
    fputs ("\r\n", port);
}

void openport (const char *PrinterName)
{
    char path[4096];
    if (port)
        return;
    snprintf (path, sizeof path, "%s.prn", PrinterName);
    port = fopen (path, "ab");
}

void closeport (void)
{
    if (!port)
        return;
    fclose (port);
    port = NULL;
}

void sendcommand (const char *Command)
{
    writeline ("%s", Command);
}

void setup (const char *LabelWidth, const char *LabelHeight, const char *Speed, const char *Density,
            const char *Sensor, const char *Vertical, const char *Offset)
{
    writeline ("SIZE %s mm, %s mm", LabelWidth, LabelHeight);
    writeline ("SPEED %s", Speed);
    writeline ("DENSITY %s", Density);
    writeline ("%s %s mm, %s mm", strcmp (Sensor, "0") == 0 ? "GAP" : "BLINE", Vertical, Offset);
}

void clearbuffer (void)
{
    writeline ("CLS");
}

void barcode (const char *X, const char *Y, const char *CodeType, const char *Height, const char *Readable,
              const char *Rotation, const char *Narrow, const char *Wide, const char *Code)
{
    writeline ("BARCODE %s,%s,\"%s\",%s,%s,%s,%s,%s,\"%s\"", X, Y, CodeType, Height, Readable, Rotation,
               Narrow, Wide, Code);
}

void printlabel (const char *NumberOfSet, const char *NumberOfCopy)
{
    writeline ("PRINT %s,%s", NumberOfSet, NumberOfCopy);
}

/* The real library draws the text in the named font as a bitmap; a renderer is not rebuilt,
 * so this writes one plain line with all the values. */
void windowsfont (int X, int Y, int FontHeight, int Rotation, int FontStyle, int FontUnderline,
                  const char *FaceName, const char *TextContent)
{
    writeline ("WINDOWSFONT %d,%d,%d,%d,%d,%d,\"%s\",\"%s\"", X, Y, FontHeight, Rotation, FontStyle,
               FontUnderline, FaceName, TextContent);
}
