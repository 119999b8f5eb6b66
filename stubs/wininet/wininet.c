/* Stand-in for wininet.dll under Mono: InternetGetConnectedState, the one call the suite makes.
   It answers from the machine's network interfaces: connected when an interface other than
   loopback is up. Built with gcc into libwininet.so beside each exe (wininet.targets). */
#include <ifaddrs.h>
#include <net/if.h>
#include <stddef.h>

#define INTERNET_CONNECTION_LAN 0x02

int InternetGetConnectedState(int *description, int reserved)
{
    struct ifaddrs *list, *item;
    int connected = 0;
    (void)reserved;
    if (getifaddrs(&list) == 0)
    {
        for (item = list; item != NULL; item = item->ifa_next)
            if ((item->ifa_flags & IFF_UP) && !(item->ifa_flags & IFF_LOOPBACK))
                connected = 1;
        freeifaddrs(list);
    }
    if (description != NULL)
        *description = connected ? INTERNET_CONNECTION_LAN : 0;
    return connected;
}
