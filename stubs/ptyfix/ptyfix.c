/* Stand-in (LD_PRELOAD) for the modem lines of a pseudo-terminal, for Mono 6.8's SerialPort: Open() reads and sets the
 * DTR/RTS lines (TIOCMGET, TIOCMSET) and fails when the device has none; a pty has none (Linux answers ENOTTY).
 * This hands every ioctl on; only where a pty answers ENOTTY to those two it reads the lines as all off and sets
 * nothing. Build: gcc -shared -fPIC -o ptyfix.so ptyfix.c -ldl */
#define _GNU_SOURCE
#include <dlfcn.h>
#include <errno.h>
#include <stdarg.h>
#include <sys/ioctl.h>
#include <unistd.h>

int ioctl(int fd, unsigned long request, ...)
{
	static int (*next)(int, unsigned long, void *);
	va_list ap;
	va_start(ap, request);
	void *arg = va_arg(ap, void *);
	va_end(ap);
	if (!next) next = (int (*)(int, unsigned long, void *))dlsym(RTLD_NEXT, "ioctl");
	int rc = next(fd, request, arg);
	if (-1 == rc && ENOTTY == errno && (TIOCMGET == request || TIOCMSET == request) && isatty(fd)) {
		if (TIOCMGET == request) *(int *)arg = 0;
		rc = 0;
	}
	return rc;
}
