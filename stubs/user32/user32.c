/* user32.c - a stand-in for the Windows desktop's user32.dll: only the functions
 * that Module1 calls, done on X11 (Xlib + the XScreenSaver extension).  Written for
 * running TimeMonitor under Mono on Linux, where [DllImport("user32.dll")] finds
 * libuser32.so next to the exe or on LD_LIBRARY_PATH.  Build with:
 *   gcc -shared -fPIC -O2 -o stubs/user32/libuser32.so stubs/user32/user32.c -lX11 -lXss
 */
#include <stdint.h>
#include <stdlib.h>
#include <string.h>
#include <time.h>
#include <pthread.h>
#include <X11/Xlib.h>
#include <X11/Xatom.h>
#include <X11/Xutil.h>
#include <X11/extensions/scrnsaver.h>

typedef struct { uint32_t cbSize, dwTime; } LASTINPUTINFO;

static pthread_mutex_t lock = PTHREAD_MUTEX_INITIALIZER;
static Display *dpy;
static int opened, has_ss;
static XScreenSaverInfo *ssi;
static int (*olderr)(Display *, XErrorEvent *);
static char *names[] = { "_NET_ACTIVE_WINDOW", "_NET_WM_NAME", "UTF8_STRING", "_NET_WM_PID" };
static Atom atoms[4];
enum { ACTIVE, NAME, UTF8, PID };

/* a vanished window must not kill the process via Xlib's default error handler */
static int ignore(Display *d, XErrorEvent *e) { (void)d; (void)e; return 0; }

/* lock, open $DISPLAY the first time, and swap in our error handler; 0 when there is no display */
static int begin(void)
{
	int ev, er;
	pthread_mutex_lock(&lock);
	if(!opened){
		opened = 1;
		if((dpy = XOpenDisplay(NULL))){
			XInternAtoms(dpy, names, 4, False, atoms);
			if((has_ss = XScreenSaverQueryExtension(dpy, &ev, &er)))
				ssi = XScreenSaverAllocInfo();
		}
	}
	if(!dpy){ pthread_mutex_unlock(&lock); return 0; }
	olderr = XSetErrorHandler(ignore);
	return 1;
}

static void end(void)
{
	XSetErrorHandler(olderr);
	pthread_mutex_unlock(&lock);
}

/* property a of w as n items of the given type and format (XFree it), or NULL */
static unsigned char *prop(Window w, Atom a, Atom type, int fmt, unsigned long *n)
{
	Atom t; int f; unsigned long after; unsigned char *d = NULL;
	if(XGetWindowProperty(dpy, w, a, 0, 65536, False, type, &t, &f, n, &after, &d) != Success) return NULL;
	if(d && (t != type || f != fmt || !*n)){ XFree(d); d = NULL; }
	return d;
}

/* the name of w (malloc'd; Latin-1 when *latin1, else UTF-8), or NULL when it has none */
static char *getname(Window w, int *latin1)
{
	unsigned long n; unsigned char *d; char *s = NULL, **list; int cnt; XTextProperty tp;
	*latin1 = 0;
	if((d = prop(w, atoms[NAME], atoms[UTF8], 8, &n))){ s = strndup((char *)d, n); XFree(d); return s; }
	if(!XGetWMName(dpy, w, &tp) || !tp.value) return NULL;
	if(tp.format == 8 && tp.nitems){
		if(tp.encoding != XA_STRING && tp.encoding != atoms[UTF8] && Xutf8TextPropertyToTextList(dpy, &tp, &list, &cnt) >= Success){
			if(cnt > 0) s = strdup(list[0]);
			XFreeStringList(list);
		}
		if(!s){ s = strndup((char *)tp.value, tp.nitems); *latin1 = tp.encoding == XA_STRING; }
	}
	XFree(tp.value);
	return s;
}

/* s as UTF-16 into out: at most max-1 units, NUL-terminated; returns the units.  latin1: 0 UTF-8,
 * 1 Latin-1, 2 UTF-8 but -1 if invalid (old clients put UTF-8 in a WM_NAME typed STRING) */
static int utf16(const unsigned char *s, int latin1, uint16_t *out, int max)
{
	static const uint32_t least[] = { 0, 0x80, 0x800, 0x10000 };
	int n = 0, k, i; uint32_t c;
	while(*s){
		c = *s++;
		if(latin1 != 1 && c >= 0x80){
			k = c < 0xC2 ? 0 : c < 0xE0 ? 1 : c < 0xF0 ? 2 : c < 0xF5 ? 3 : 0;
			c &= 0x3F >> k;
			for(i = 0; i < k && (*s & 0xC0) == 0x80; i++)
				c = c << 6 | (*s++ & 0x3F);
			if(!k || i < k || c < least[k] || c > 0x10FFFF || (c >= 0xD800 && c < 0xE000)){
				if(latin1) return -1;
				c = 0xFFFD;
			}
		}
		if(n + (c > 0xFFFF ? 2 : 1) > max - 1) break;
		if(c > 0xFFFF){
			c -= 0x10000;
			out[n++] = 0xD800 | c >> 10;
			out[n++] = 0xDC00 | (c & 0x3FF);
		}else
			out[n++] = c;
	}
	out[n] = 0;
	return n;
}

void *GetForegroundWindow(void)
{
	Window w = None, root = None, parent, *kids; unsigned long n, *a; unsigned int nk; int rev, latin1; char *s;
	if(!begin()) return NULL;
	if((a = (unsigned long *)prop(DefaultRootWindow(dpy), atoms[ACTIVE], XA_WINDOW, 32, &n))){ w = *a; XFree(a); }
	if(!w){ XGetInputFocus(dpy, &w, &rev); if(w == PointerRoot) w = None; }
	while(w && w != root){
		if((s = getname(w, &latin1))){ free(s); break; }
		if(!XQueryTree(dpy, w, &root, &parent, &kids, &nk)){ w = None; break; }
		if(kids) XFree(kids);
		w = parent;
	}
	if(w == root) w = None;
	end();
	return (void *)(uintptr_t)w;
}

int GetWindowTextW(void *hWnd, uint16_t *lpString, int nMaxCount)
{
	int n = 0, latin1; char *s;
	if(!lpString || nMaxCount <= 0) return 0;
	lpString[0] = 0;
	if(!hWnd || !begin()) return 0;
	if((s = getname((Window)(uintptr_t)hWnd, &latin1))){
		if((n = utf16((unsigned char *)s, latin1 ? 2 : 0, lpString, nMaxCount)) < 0) n = utf16((unsigned char *)s, 1, lpString, nMaxCount);
		free(s);
	}
	end();
	return n;
}

uint32_t GetWindowThreadProcessId(void *hWnd, uint32_t *lpdwProcessId)
{
	uint32_t pid = 0; unsigned long n, *d;
	if(hWnd && begin()){
		if((d = (unsigned long *)prop((Window)(uintptr_t)hWnd, atoms[PID], XA_CARDINAL, 32, &n))){ pid = *d; XFree(d); }
		end();
	}
	if(lpdwProcessId) *lpdwProcessId = pid;
	return pid;	/* on Linux the main thread's id is the pid */
}

int GetLastInputInfo(LASTINPUTINFO *plii)
{
	struct timespec ts; int ok = 0;
	if(!plii || !begin()) return 0;
	/* Mono 6.8's Environment.TickCount reads CLOCK_MONOTONIC_COARSE */
	if(has_ss && ssi && XScreenSaverQueryInfo(dpy, DefaultRootWindow(dpy), ssi) && !clock_gettime(CLOCK_MONOTONIC_COARSE, &ts)){
		plii->dwTime = (uint32_t)((uint64_t)ts.tv_sec * 1000 + ts.tv_nsec / 1000000 - ssi->idle);
		ok = 1;
	}
	end();
	return ok;
}
