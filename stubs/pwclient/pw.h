/* Stands in for the ProjectWise client libraries (dmsgen.dll, dmscli.dll, dmawin.dll): what the three share. */
#include <stdint.h>
#include <sqlite3.h>

typedef uint16_t wc; /* UTF-16, as CharSet.Unicode strings arrive under Mono */
typedef struct { int rows, cols; char **v, **names; } Sel; /* one selection: rows of text cells */

/* dmsgen */
char *u8(const wc *s);                   /* malloc'd UTF-8 copy */
const wc *u16(const char *s);            /* UTF-16 copy in a buffer the library owns */
int u16cpy(wc *d, const char *s, int n);
void pw_error(int id, const char *msg, const char *detail);

/* dmscli */
int pw_query(Sel *s, const char *sql, const char *fmt, ...);
const char *pw_cell(Sel *s, int row, int col);
int aaApi_Login(int type, const wc *ds, const wc *user, const wc *pwd, const wc *schema);
int aaApi_SelectDatasources(void);
const char *aaApi_GetDatasourceName(int i);
