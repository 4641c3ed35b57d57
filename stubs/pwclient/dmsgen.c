/* Stands in for the ProjectWise client's dmsgen.dll: the error stack, and text conversion for the other two. */
#include "pw.h"
#include <stdlib.h>
#include <string.h>

static struct { int id; char *msg, *det; } err[64];
static int nerr;

char *u8(const wc *s)
{
	if (!s) return NULL;
	size_t n = 0;
	while (s[n]) n++;
	char *o = malloc(n * 3 + 1), *p = o;
	for (size_t i = 0; i < n; i++) {
		uint32_t c = s[i];
		if (c >= 0xD800 && c < 0xDC00 && i + 1 < n) c = 0x10000 + ((c - 0xD800) << 10) + (s[++i] - 0xDC00);
		if (c < 0x80) *p++ = c;
		else if (c < 0x800) { *p++ = 0xC0 | c >> 6; *p++ = 0x80 | (c & 63); }
		else if (c < 0x10000) { *p++ = 0xE0 | c >> 12; *p++ = 0x80 | (c >> 6 & 63); *p++ = 0x80 | (c & 63); }
		else { *p++ = 0xF0 | c >> 18; *p++ = 0x80 | (c >> 12 & 63); *p++ = 0x80 | (c >> 6 & 63); *p++ = 0x80 | (c & 63); }
	}
	*p = 0;
	return o;
}

int u16cpy(wc *d, const char *s, int n)
{
	const unsigned char *p = (const unsigned char *)s;
	int k = 0;
	while (p && *p && k < n - 1) {
		uint32_t c = *p++;
		int more = c >= 0xF0 ? 3 : c >= 0xE0 ? 2 : c >= 0xC0 ? 1 : 0;
		if (more) c &= 0x3F >> more;
		while (more-- && *p) c = c << 6 | (*p++ & 63);
		if (c < 0x10000) d[k++] = c;
		else if (k + 2 < n) { c -= 0x10000; d[k++] = 0xD800 | c >> 10; d[k++] = 0xDC00 | (c & 0x3FF); }
		else break;
	}
	if (n > 0) d[k] = 0;
	return k;
}

const wc *u16(const char *s)
{
	static wc *ring[32];
	static int r;
	if (!s) return NULL;
	int n = strlen(s) + 1;
	r = (r + 1) % 32;
	free(ring[r]);
	ring[r] = malloc(n * sizeof(wc));
	u16cpy(ring[r], s, n);
	return ring[r];
}

void pw_error(int id, const char *msg, const char *detail)
{
	if (nerr == 64) {
		free(err[0].msg); free(err[0].det);
		memmove(err, err + 1, sizeof err[0] * 63);
		nerr--;
	}
	err[nerr].id = id;
	err[nerr].msg = msg ? strdup(msg) : NULL;
	err[nerr].det = detail ? strdup(detail) : NULL;
	nerr++;
}

int aaApi_SetLastError(int id, const wc *msg, const wc *detail)
{
	char *m = u8(msg), *d = u8(detail);
	pw_error(id, m, d);
	free(m); free(d);
	return 1;
}

int aaApi_GetErrorCount(void) { return nerr; }
int aaApi_GetLastErrorId(void) { return nerr ? err[nerr - 1].id : 0; }
const wc *aaApi_GetLastErrorMessage(void) { return nerr ? u16(err[nerr - 1].msg) : NULL; }
const wc *aaApi_GetLastErrorDetail(void) { return nerr ? u16(err[nerr - 1].det) : NULL; }

const wc *aaApi_GetMessageByErrorId(int id)
{
	for (int i = nerr; i--;)
		if (err[i].id == id) return u16(err[i].msg);
	return NULL;
}

int aaApi_RemoveAllErrors(void)
{
	while (nerr) { nerr--; free(err[nerr].msg); free(err[nerr].det); }
	return 1;
}
