/* Stand-in for the resident cache service "Enecsys" that INIDatei.CheckEnecsys() looks for with
   Process.GetProcessesByName("Enecsys") before it uses the shared memory value cache: a process of
   that name that only stays up until it is killed. Built to the executable bin/Enecsys. */
#include <unistd.h>

int main(void)
{
    for (;;)
        pause();
}
