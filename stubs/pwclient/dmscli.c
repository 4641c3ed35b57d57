/* Stands in for the ProjectWise client's dmscli.dll over SQLite: each datasource is <name>.db in the folder
   $PW_DATASOURCES (default ~/.pwdatasources), laid out by pwschema.sql. A property number is a column of the
   selection (1 = first); each Select* refills the current selection of its kind, which Get*Property reads. */
#define _GNU_SOURCE
#include "pw.h"
#include <dirent.h>
#include <pwd.h>
#include <stdarg.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <sys/stat.h>
#include <unistd.h>

enum { K_USER, K_PROJ, K_DOC, K_ENV, K_GUIDEF, K_ATTRDEF, K_COL, K_CODEDEF, K_GUI, K_LDCOL, K_LDATA, K_LINK,
	K_STOR, K_STATE, K_SQL, K_TABLE, K_WF, K_VAL, K_SET, K_TMP, K_N };
#define DOC "SELECT id,project_id,name,description,file_name,version,version_no,original_no,item_type,set_id," \
	"set_type,set_master,status,file_updater,update_time,application FROM documents "
#define UID (cur ? cur->uid : 0)
#define ANY(n, col) "(?" #n "<=0 OR " col "=?" #n ")"

typedef struct { sqlite3 *db; char *ds, *user, *pwd; int uid, sso; } Ses;
typedef struct { int n; uint8_t (*g)[16]; } GuidList;
typedef struct { int t, c; char *v; } Staged;
typedef struct { void *lpProject; const wc *file; } DocSelect;
typedef struct { unsigned flags; int id, env; } VaultDesc;
typedef struct { int env, type, proj, doc; } Linkage;

static Ses *ses[16], *cur;
static Sel sel[K_N];
static char **dsn;
static int ndsn;
static Staged ins[64], upd[64];
static int nins, nupd;

static const char *folder(void)
{
	static char b[4096];
	const char *d = getenv("PW_DATASOURCES");
	if (d && *d) return d;
	snprintf(b, sizeof b, "%s/.pwdatasources", getenv("HOME") ? getenv("HOME") : ".");
	return b;
}

static void clear(Sel *s)
{
	for (int i = 0; i < s->rows * s->cols; i++) free(s->v[i]);
	for (int i = 0; i < s->cols; i++) free(s->names[i]);
	free(s->v); free(s->names);
	memset(s, 0, sizeof *s);
}

static sqlite3_stmt *prepv(const char *sql, const char *fmt, va_list ap)
{
	sqlite3_stmt *st;
	if (!cur) { pw_error(58002, "Not logged in to a datasource", NULL); return NULL; }
	if (sqlite3_prepare_v2(cur->db, sql, -1, &st, NULL)) { pw_error(58004, sqlite3_errmsg(cur->db), sql); return NULL; }
	for (int i = 1; fmt && fmt[i - 1]; i++) {
		switch (fmt[i - 1]) {
		case 'i': sqlite3_bind_int(st, i, va_arg(ap, int)); break;
		case 's': sqlite3_bind_text(st, i, va_arg(ap, const char *), -1, SQLITE_TRANSIENT); break;
		case 'w': sqlite3_bind_text(st, i, u8(va_arg(ap, const wc *)), -1, free); break;
		case 'b': { const void *p = va_arg(ap, const void *); sqlite3_bind_blob(st, i, p, va_arg(ap, int), SQLITE_TRANSIENT); break; }
		}
	}
	return st;
}

static sqlite3_stmt *prep(const char *sql, const char *fmt, ...)
{
	va_list ap;
	va_start(ap, fmt);
	sqlite3_stmt *st = prepv(sql, fmt, ap);
	va_end(ap);
	return st;
}

/* Runs a SELECT into s; returns the number of rows, or -1 (with an error on the stack). */
int pw_query(Sel *s, const char *sql, const char *fmt, ...)
{
	va_list ap;
	va_start(ap, fmt);
	sqlite3_stmt *st = prepv(sql, fmt, ap);
	va_end(ap);
	clear(s);
	if (!st) return -1;
	if (!sqlite3_stmt_readonly(st)) { pw_error(58004, "Only SELECT statements are allowed", sql); sqlite3_finalize(st); return -1; }
	s->cols = sqlite3_column_count(st);
	s->names = calloc(s->cols, sizeof(char *));
	for (int c = 0; c < s->cols; c++) s->names[c] = strdup(sqlite3_column_name(st, c));
	int rc;
	while ((rc = sqlite3_step(st)) == SQLITE_ROW) {
		s->v = realloc(s->v, sizeof(char *) * s->cols * (s->rows + 1));
		for (int c = 0; c < s->cols; c++) {
			const char *t = (const char *)sqlite3_column_text(st, c);
			s->v[s->rows * s->cols + c] = strdup(t ? t : "");
		}
		s->rows++;
	}
	if (rc != SQLITE_DONE) pw_error(58004, sqlite3_errmsg(cur->db), sql);
	sqlite3_finalize(st);
	return rc == SQLITE_DONE ? s->rows : -1;
}

/* Runs a statement that writes; returns the number of rows changed, or -1. */
static int exec(const char *sql, const char *fmt, ...)
{
	va_list ap;
	va_start(ap, fmt);
	sqlite3_stmt *st = prepv(sql, fmt, ap);
	va_end(ap);
	if (!st) return -1;
	int rc = sqlite3_step(st);
	sqlite3_finalize(st);
	if (rc != SQLITE_DONE) { pw_error(58004, sqlite3_errmsg(cur->db), sql); return -1; }
	return sqlite3_changes(cur->db);
}

const char *pw_cell(Sel *s, int r, int c)
{
	return s && r >= 0 && r < s->rows && c >= 0 && c < s->cols ? s->v[r * s->cols + c] : NULL;
}

static int num(Sel *s, int p, int i) { const char *t = pw_cell(s, i, p - 1); return t ? atoi(t) : 0; }
static const wc *str(Sel *s, int p, int i) { return u16(pw_cell(s, i, p - 1)); }
#define Q(k, ...) pw_query(&sel[k], __VA_ARGS__)
#define ONE(...) (pw_query(&sel[K_TMP], __VA_ARGS__) > 0 ? atoi(pw_cell(&sel[K_TMP], 0, 0)) : -1)
#define TXT(...) (pw_query(&sel[K_TMP], __VA_ARGS__) > 0 ? strdup(pw_cell(&sel[K_TMP], 0, 0)) : NULL)
#define GETN(k, name) int aaApi_Get##name##NumericProperty(int p, int i) { return num(&sel[k], p, i); }
#define GETS(k, name) const wc *aaApi_Get##name##StringProperty(int p, int i) { return str(&sel[k], p, i); }

static void *slurp(const char *path, int *len)
{
	FILE *f = path ? fopen(path, "rb") : NULL;
	if (!f) { pw_error(58005, "Cannot read the file", path); return NULL; }
	fseek(f, 0, SEEK_END);
	*len = ftell(f);
	rewind(f);
	void *b = malloc(*len + 1);
	*len = fread(b, 1, *len, f);
	fclose(f);
	return b;
}

static const char *base(const char *p) { const char *s = p ? strrchr(p, '/') : NULL; return s ? s + 1 : p; }

/* datasources and login */
int aaApi_Initialize(int init) { return 1; }

int aaApi_SelectDatasources(void)
{
	struct dirent **e;
	for (int i = 0; i < ndsn; i++) free(dsn[i]);
	free(dsn);
	dsn = NULL; ndsn = 0;
	int n = scandir(folder(), &e, NULL, alphasort);
	for (int i = 0; i < n; i++) {
		size_t l = strlen(e[i]->d_name);
		if (l > 3 && !strcmp(e[i]->d_name + l - 3, ".db")) {
			dsn = realloc(dsn, sizeof(char *) * (ndsn + 1));
			dsn[ndsn++] = strndup(e[i]->d_name, l - 3);
		}
		free(e[i]);
	}
	if (n >= 0) free(e);
	return ndsn;
}

const char *aaApi_GetDatasourceName(int i) { return i >= 0 && i < ndsn ? dsn[i] : NULL; }
const char *aaApi_GetDatasourceFullName(int i) { return aaApi_GetDatasourceName(i); }

/* A null user logs in by single sign-on: the user whose sso column holds the system login name. */
int aaApi_Login(int type, const wc *ds, const wc *user, const wc *pwd, const wc *schema)
{
	char *d = u8(ds), *u = u8(user), *p = u8(pwd), path[4096];
	sqlite3 *db = NULL;
	sqlite3_stmt *st = NULL;
	struct passwd *me = getpwuid(getuid());
	int uid = -1;
	snprintf(path, sizeof path, "%s/%s.db", folder(), d ? d : "");
	int open = d && *d && !sqlite3_open_v2(path, &db, SQLITE_OPEN_READWRITE, NULL);
	if (open && !sqlite3_prepare_v2(db, u ? "SELECT id FROM users WHERE name=?1 AND password IS ?2" : "SELECT id FROM users WHERE sso=?3", -1, &st, NULL)) {
		sqlite3_bind_text(st, 1, u, -1, SQLITE_STATIC);
		sqlite3_bind_text(st, 2, p, -1, SQLITE_STATIC);
		sqlite3_bind_text(st, 3, me ? me->pw_name : "", -1, SQLITE_STATIC);
		if (sqlite3_step(st) == SQLITE_ROW) uid = sqlite3_column_int(st, 0);
	}
	sqlite3_finalize(st);
	int slot = 0;
	while (slot < 16 && ses[slot]) slot++;
	if (uid < 0 || slot == 16) {
		pw_error(58001, !open ? "Datasource not found" : u ? "Invalid user name or password" : "No single sign-on account for this user", d);
		sqlite3_close(db);
		free(d); free(u); free(p);
		return 0;
	}
	sqlite3_busy_timeout(db, 5000);
	Ses *s = ses[slot] = calloc(1, sizeof(Ses));
	*s = (Ses){ db, d, NULL, p ? p : strdup(""), uid, !u };
	cur = s;
	s->user = TXT("SELECT name FROM users WHERE id=?", "i", uid);
	free(u);
	return 1;
}

static int slot(void *h)
{
	for (int i = 0; i < 16; i++)
		if (h && ses[i] == h) return i;
	return -1;
}

void *aaApi_GetActiveDatasource(void) { return cur; }
void *aaApi_ActivateDatasourceByHandle(void *h) { return slot(h) < 0 ? NULL : (cur = h); }
int aaApi_IsConnectionLost(void) { return !cur; }
int aaApi_GetActiveDatasourceNativeType(void) { return 0; }
int aaApi_GetCurrentUserId(void) { return UID; }

int aaApi_LogoutByHandle(void *h)
{
	int i = slot(h);
	if (i < 0) return 0;
	sqlite3_close(ses[i]->db);
	free(ses[i]->ds); free(ses[i]->user); free(ses[i]->pwd); free(ses[i]);
	ses[i] = NULL;
	if (cur == h) cur = NULL;
	return 1;
}

void aaApi_Logout(const char *ds)
{
	for (int i = 0; i < 16; i++)
		if (ses[i] && (ds && *ds ? !strcmp(ses[i]->ds, ds) : ses[i] == cur)) aaApi_LogoutByHandle(ses[i]);
}

int aaApi_Uninitialize(void)
{
	for (int i = 0; i < 16; i++) aaApi_LogoutByHandle(ses[i]);
	return 1;
}

int aaApi_GetActiveDatasourceName(char *buf, int n)
{
	if (!cur) return 0;
	snprintf(buf, n, "%s", cur->ds);
	return 1;
}

void *aaApi_GetConnectionInfo2(void *h, int *odbc, int *native, int *login, char *name, int ln, char *user, int lu, char *schema, int ls)
{
	Ses *s = slot(h) < 0 ? NULL : h;
	if (!s) { pw_error(58002, "Not logged in to a datasource", NULL); return NULL; }
	*odbc = 0; *native = 0; *login = s->sso;
	snprintf(name, ln, "%s", s->ds);
	snprintf(user, lu, "%s", s->user);
	if (ls > 0) *schema = 0;
	return h;
}

const char *aaApi_GetUserPassword(const char *user) { return cur && cur->user && user && !strcmp(user, cur->user) ? cur->pwd : NULL; }
int aaApi_IsCurrentUserAdmin(void) { return cur && ONE("SELECT admin FROM users WHERE id=?", "i", cur->uid) > 0; }

/* users */
#define USERS "SELECT id,name,description,email FROM users "
int aaApi_SelectUser(int id) { return Q(K_USER, USERS "WHERE id=?", "i", id); }
int aaApi_SelectUsersByProp(const wc *name, const wc *desc, const wc *email)
{
	return Q(K_USER, USERS "WHERE (?1 IS NULL OR name=?1) AND (?2 IS NULL OR description=?2) AND (?3 IS NULL OR email=?3)", "www", name, desc, email);
}
int aaApi_GetUserId(int i) { return num(&sel[K_USER], 1, i); }
GETS(K_USER, User)

/* projects */
int aaApi_SelectProject(int id) { return Q(K_PROJ, "SELECT * FROM projects WHERE id=?", "i", id); }
int aaApi_SelectChildProjects(int id) { return Q(K_PROJ, "SELECT * FROM projects WHERE parent_id=? ORDER BY name", "i", id); }
int aaApi_SelectTopLevelProjects(void) { return Q(K_PROJ, "SELECT * FROM projects WHERE parent_id=0 ORDER BY name", NULL); }
GETN(K_PROJ, Project)
GETS(K_PROJ, Project)
int aaApi_GetProjectAccess(int id, int i) { return ONE("SELECT access FROM projects WHERE id=?", "i", id); }
int aaApi_GetProjectIdFromFileName2(const char *file) { return ONE("SELECT project_id FROM documents WHERE local_path=?", "s", file); }

Sel *aaApi_SelectRichProjectOfFolder(int id)
{
	Sel *b = calloc(1, sizeof(Sel));
	pw_query(b, "WITH RECURSIVE up(id,n) AS (SELECT ?,0 UNION ALL SELECT parent_id,n+1 FROM projects JOIN up USING(id)) "
		"SELECT p.* FROM projects p JOIN up USING(id) WHERE p.type=1 ORDER BY n LIMIT 1", "i", id);
	return b;
}
int aaApi_DmsDataBufferGetCount(Sel *b) { return b ? b->rows : 0; }
int aaApi_DmsDataBufferGetNumericProperty(Sel *b, int p, int i) { return num(b, p, i); }
void aaApi_DmsDataBufferFree(Sel *b) { if (b) { clear(b); free(b); } }

int aaApi_CreateProject(int *id, int parent, int storage, int manager, int type, int workflow, int ws, int copyFrom, const wc *name, const wc *desc)
{
	if (exec("INSERT INTO projects(parent_id,storage_id,manager_id,type,workflow_id,name,description,creator_id,updater_id) VALUES(?,?,?,?,?,?,?,?8,?8)",
		"iiiiiwwi", parent, storage, manager, type, workflow, name, desc, UID) != 1) return 0;
	*id = sqlite3_last_insert_rowid(cur->db);
	return 1;
}

/* Flags bit 2: EnvironmentID is set. */
int aaApi_ModifyProject2(VaultDesc *d)
{
	return exec("UPDATE projects SET env_id=CASE WHEN ?1&2 THEN ?2 ELSE env_id END, updater_id=?3, update_time=CURRENT_TIMESTAMP WHERE id=?4",
		"iiii", d->flags, d->env, UID, d->id) == 1;
}

static char *path(int id, int desc, char sep)
{
	char s[2] = { sep, 0 };
	return TXT("WITH RECURSIVE up(id,path) AS (SELECT parent_id, CASE WHEN ?2 THEN description ELSE name END FROM projects WHERE id=?1 "
		"UNION ALL SELECT p.parent_id, CASE WHEN ?2 THEN p.description ELSE p.name END||?3||up.path FROM projects p JOIN up ON p.id=up.id) "
		"SELECT path FROM up WHERE id=0", "iis", id, desc, s);
}

int aaApi_GetProjectNamePath2(int id, int desc, uint16_t sep, wc *buf, int n)
{
	char *p = path(id, desc, sep);
	int ok = p && (int)strlen(p) < n;
	if (ok) u16cpy(buf, p, n);
	free(p);
	return ok;
}

/* documents */
int aaApi_SelectDocument(int p, int d) { return Q(K_DOC, DOC "WHERE " ANY(1, "project_id") " AND " ANY(2, "id"), "ii", p, d); }
int aaApi_SelectDocumentsByProjectId(int p) { return Q(K_DOC, DOC "WHERE project_id=? ORDER BY name", "i", p); }
int aaApi_SelectDocumentsByNameProp(int p, const wc *file, const wc *name, const wc *desc, const wc *ver)
{
	return Q(K_DOC, DOC "WHERE " ANY(1, "project_id") " AND (?2 IS NULL OR file_name=?2) AND (?3 IS NULL OR name=?3) AND (?4 IS NULL OR description=?4) "
		"AND (?5 IS NULL OR version=?5) ORDER BY id", "iwwww", p, file, name, desc, ver);
}
int aaApi_SelectDocuments(DocSelect *s, void *cb, int data)
{
	return Q(K_DOC, DOC "WHERE " ANY(1, "project_id") " AND (?2 IS NULL OR file_name=?2) ORDER BY id", "iw", s->lpProject ? *(int *)s->lpProject : 0, s->file);
}
int aaApi_GUIDSelectDocument(const uint8_t *g) { return Q(K_DOC, DOC "WHERE guid=?", "b", g, 16); }
GETN(K_DOC, Document)
GETS(K_DOC, Document)
int aaApi_GetDocIconIndex(int i) { return num(&sel[K_DOC], 16, i); }

int aaApi_GetFExtensionApplication(const char *ext)
{
	return ONE("SELECT application FROM extensions WHERE ext=? COLLATE NOCASE", "s", ext && *ext == '.' ? ext + 1 : ext);
}

int aaApi_CreateDocument(int *id, int p, int storage, int ftype, int itype, int app, int dept, int ws, const wc *src, const wc *file, const wc *name,
	const wc *desc, const wc *ver, int leaveOut, unsigned flags, char *work, int wlen, int *attr)
{
	char *s = u8(src), *f = u8(file);
	int len = 0, ok = 0;
	void *data = s && *s ? slurp(s, &len) : strdup("");
	const char *fn = f && *f ? f : base(s);
	if (data && exec("INSERT INTO documents(project_id,name,description,file_name,version,item_type,application,file_updater,checked_out_by,local_path,file) "
		"VALUES(?1,COALESCE(NULLIF(?2,''),?4),?3,?4,COALESCE(?5,''),?6,?7,?8,?9,?10,?11)", "iwwswiiiisb",
		p, name, desc, fn, ver, itype, app, UID, leaveOut ? UID : 0, leaveOut ? s : NULL, data, len) == 1) {
		*id = sqlite3_last_insert_rowid(cur->db);
		snprintf(work, wlen, "%s", s ? s : "");
		ok = 1;
	}
	free(s); free(f); free(data);
	return ok;
}

/* The document keeps its id as the newest version; its former state is copied to a new id under it. */
int aaApi_NewDocumentVersion2(unsigned flags, int p, int d, const wc *ver, const wc *comment, int *vid)
{
	if (exec("INSERT INTO documents(project_id,name,description,file_name,version,version_no,original_no,item_type,application,file_updater,update_time,file) "
		"SELECT project_id,name,description,file_name,version,version_no,id,item_type,application,file_updater,update_time,file FROM documents WHERE id=?", "i", d) != 1)
		return 0;
	*vid = sqlite3_last_insert_rowid(cur->db);
	return exec("UPDATE documents SET version_no=version_no+1, version=COALESCE(NULLIF(?1,''),CAST(version_no+1 AS TEXT)) WHERE id=?2", "wi", ver, d) == 1;
}

int aaApi_ChangeDocumentFile(int p, int d, const wc *file)
{
	char *f = u8(file);
	int len, ok = 0;
	void *data = slurp(f, &len);
	if (data) ok = exec("UPDATE documents SET file=?1, file_name=?2, file_updater=?3, update_time=CURRENT_TIMESTAMP WHERE id=?4 AND " ANY(5, "project_id"),
		"bsiii", data, len, base(f), UID, d, p) == 1;
	free(f); free(data);
	return ok;
}

int aaApi_ModifyDocument(int p, int d, int ftype, int itype, int app, int dept, int ws, const wc *file, const wc *name, const wc *desc)
{
	return exec("UPDATE documents SET application=?1, file_name=COALESCE(?2,file_name), name=COALESCE(?3,name), description=COALESCE(?4,description), "
		"update_time=CURRENT_TIMESTAMP WHERE id=?5 AND " ANY(6, "project_id"), "iwwwii", app, file, name, desc, d, p) == 1;
}

/* Writes the document's file into dir (made if missing) and records it as the local copy. */
static char *fetch(int p, int d, const char *dir, int lock)
{
	sqlite3_stmt *st = prep("SELECT file_name, file FROM documents WHERE id=?2 AND " ANY(1, "project_id"), "ii", p, d);
	char *out = NULL;
	if (st && dir && sqlite3_step(st) == SQLITE_ROW) {
		char *t = strdup(dir);
		for (char *c = t + 1; *c; c++)
			if (*c == '/') { *c = 0; mkdir(t, 0777); *c = '/'; }
		mkdir(t, 0777);
		free(t);
		if (asprintf(&out, "%s/%s", dir, sqlite3_column_text(st, 0)) < 0) out = NULL;
		FILE *f = out ? fopen(out, "wb") : NULL;
		if (f) { fwrite(sqlite3_column_blob(st, 1), 1, sqlite3_column_bytes(st, 1), f); fclose(f); }
		else { free(out); out = NULL; }
	}
	sqlite3_finalize(st);
	if (!out) pw_error(58005, "Cannot fetch the document", dir);
	else exec("UPDATE documents SET local_path=?1, checked_out_by=CASE WHEN ?2 THEN ?3 ELSE checked_out_by END WHERE id=?4", "siii", out, lock, UID, d);
	return out;
}

int aaApi_FetchDocumentFromServer(unsigned flags, int p, int d, const wc *dir, char *buf, int n)
{
	char *w = u8(dir), *out = fetch(p, d, w, 0);
	snprintf(buf, n, "%s", out ? out : "");
	free(w); free(out);
	return out != NULL;
}

int aaApi_CheckOutDocument(int p, int d, const char *dir, char *buf, int n)
{
	char *out = fetch(p, d, dir, 1);
	snprintf(buf, n, "%s", out ? out : "");
	free(out);
	return out != NULL;
}

/* Checks the local copy back in. */
int aaApi_PushDocumentToServer(unsigned flags, int p, int d, const wc *comment)
{
	char *f = TXT("SELECT local_path FROM documents WHERE id=? AND checked_out_by>0", "i", d);
	int len, ok = 0;
	void *data = f ? slurp(f, &len) : NULL;
	if (data) ok = exec("UPDATE documents SET file=?, checked_out_by=0, file_updater=?, update_time=CURRENT_TIMESTAMP WHERE id=?", "bii", data, len, UID, d) == 1;
	else if (!f) pw_error(58006, "The document is not checked out", NULL);
	free(f); free(data);
	return ok;
}

int aaApi_IsDocumentCheckedOut(int p, int d) { return ONE("SELECT checked_out_by FROM documents WHERE id=?", "i", d) > 0; }

int aaApi_GetDocumentNamePath2(int p, int d, int desc, char sep, char *buf, int n)
{
	char *name = TXT("SELECT CASE WHEN ?1 THEN description ELSE name END FROM documents WHERE id=?2", "ii", desc, d);
	int proj = ONE("SELECT project_id FROM documents WHERE id=?", "i", d);
	char *dir = path(proj, desc, sep);
	int ok = name && dir && snprintf(buf, n, "%s%c%s", dir, sep, name) < n;
	free(name); free(dir);
	return ok;
}

int aaApi_GetDocumentFileName(int p, int d, char *buf, int n)
{
	char *f = TXT("SELECT file_name FROM documents WHERE id=?", "i", d);
	int ok = f && snprintf(buf, n, "%s", f) < n;
	free(f);
	return ok;
}

int aaApi_GetDocumentGUIDsByIds(int n, const int *items, uint8_t (*g)[16])
{
	int found = 0;
	for (int i = 0; i < n; i++) {
		sqlite3_stmt *st = prep("SELECT guid FROM documents WHERE id=?2 AND " ANY(1, "project_id"), "ii", items[2 * i], items[2 * i + 1]);
		if (st && sqlite3_step(st) == SQLITE_ROW && sqlite3_column_bytes(st, 0) == 16) { memcpy(g[i], sqlite3_column_blob(st, 0), 16); found++; }
		sqlite3_finalize(st);
	}
	return found == n;
}

GuidList *aaApi_SelectNestedReferencesList(int p, int d, int flags, int depth)
{
	GuidList *l = calloc(1, sizeof *l);
	sqlite3_stmt *st = prep("WITH RECURSIVE r(id,n) AS (SELECT ref_document_id,1 FROM refs WHERE document_id=?1 "
		"UNION SELECT refs.ref_document_id,n+1 FROM refs JOIN r ON refs.document_id=r.id WHERE ?2<0 OR n<?2) "
		"SELECT DISTINCT d.guid FROM documents d JOIN r ON d.id=r.id", "ii", d, depth);
	while (st && sqlite3_step(st) == SQLITE_ROW) {
		l->g = realloc(l->g, 16 * (l->n + 1));
		memcpy(l->g[l->n++], sqlite3_column_blob(st, 0), 16);
	}
	sqlite3_finalize(st);
	return l;
}
int aaApi_GuidListGetSize(GuidList *l) { return l ? l->n : 0; }
const uint8_t *aaApi_GuidListGetAt(GuidList *l, int i) { return l && i >= 0 && i < l->n ? l->g[i] : NULL; }

/* document sets: a set is a document (set_type 1) whose id is the set id */
int aaApi_CreateFlatSet(int p, int *d, int *setId, int flags, const wc *name, const wc *desc, int mp, int md, int leaveOut)
{
	if (exec("INSERT INTO documents(project_id,name,description,file_name,set_type) VALUES(?1,?2,?3,?2,1)", "iww", p, name, desc) != 1) return 0;
	*d = *setId = sqlite3_last_insert_rowid(cur->db);
	exec("UPDATE documents SET set_id=id WHERE id=?", "i", *d);
	return md <= 0 || exec("INSERT INTO setmembers VALUES(?,?,?)", "iii", *setId, mp, md) == 1;
}
int aaApi_AddFlatSetMember(int s, int p, int d, int leaveOut) { return exec("INSERT INTO setmembers VALUES(?,?,?)", "iii", s, p, d) == 1; }
int aaApi_SelectSet(int s)
{
	Q(K_DOC, DOC "WHERE set_id=? AND set_type=1", "i", s);
	return Q(K_SET, "SELECT set_id,0,0,0,0,project_id,document_id FROM setmembers WHERE set_id=?", "i", s);
}
GETN(K_SET, Set)

/* environments, interfaces, columns */
#define ENVOF "SELECT e.* FROM environments e JOIN projects p ON p.env_id=e.id WHERE p.id=?"
#define COLS "SELECT cid+1,name FROM pragma_table_info((SELECT name FROM tables WHERE id=?1))"
int aaApi_SelectEnv(int id) { return Q(K_ENV, "SELECT * FROM environments WHERE id=?", "i", id); }
int aaApi_SelectAllEnvs(int system) { return Q(K_ENV, "SELECT * FROM environments ORDER BY id", NULL); }
int aaApi_SelectEnvByProjectId(int p) { return Q(K_ENV, ENVOF, "i", p); }
int aaApi_GetEnvId(int i) { return num(&sel[K_ENV], 1, i); }
GETN(K_ENV, Env)
GETS(K_ENV, Env)

int aaApi_GetEnvTableInfoByProject(int p, int *env, int *table, int *idcol)
{
	if (Q(K_ENV, ENVOF, "i", p) != 1) return 0;
	*env = num(&sel[K_ENV], 1, 0);
	*table = num(&sel[K_ENV], 4, 0);
	*idcol = ONE(COLS " WHERE pk=1", "i", *table);
	return 1;
}

int aaApi_SelectEnvAttrGuiDefs(int env, int table, int col, int gui, int page)
{
	return Q(K_GUIDEF, "SELECT * FROM guidefs WHERE " ANY(1, "env_id") " AND " ANY(2, "table_id") " AND " ANY(3, "column_id") " AND "
		ANY(4, "gui_id") " AND (?5<0 OR page_no=?5) ORDER BY rowid", "iiiii", env, table, col, gui, page);
}
GETN(K_GUIDEF, EnvAttrGuiDef)
GETS(K_GUIDEF, EnvAttrGuiDef)

int aaApi_SelectEnvAttrDefs(int env, int table, int col)
{
	return Q(K_ATTRDEF, "SELECT * FROM attrdefs WHERE " ANY(1, "env_id") " AND " ANY(2, "table_id") " AND " ANY(3, "column_id") " ORDER BY rowid",
		"iii", env, table, col);
}
GETN(K_ATTRDEF, EnvAttrDef)
GETS(K_ATTRDEF, EnvAttrDef)

int aaApi_SelectColumnsByTable(int t) { return Q(K_COL, COLS, "i", t); }
int aaApi_SelectColumn(int t, int c) { return Q(K_COL, COLS " WHERE cid+1=?2", "ii", t, c); }
int aaApi_GetColumnId(int i) { return num(&sel[K_COL], 1, i); }
GETN(K_COL, Column)
GETS(K_COL, Column)

int aaApi_SelectEnvCodeDefs(int env, int table, int col, int type)
{
	return Q(K_CODEDEF, "SELECT * FROM codedefs WHERE " ANY(1, "env_id") " AND " ANY(2, "table_id") " AND " ANY(3, "column_id")
		" AND (?4<0 OR type=?4) ORDER BY order_no", "iiii", env, table, col, type);
}
int aaApi_SelectAllEnvCodeDefs(void) { return Q(K_CODEDEF, "SELECT * FROM codedefs ORDER BY env_id, order_no", NULL); }
GETN(K_CODEDEF, EnvCodeDef)
GETS(K_CODEDEF, EnvCodeDef)

int aaApi_SelectAllGuis(void) { return Q(K_GUI, "SELECT * FROM guis ORDER BY id", NULL); }
int aaApi_GetGuiId(int i) { return num(&sel[K_GUI], 1, i); }
GETS(K_GUI, Gui)
/* The active interface is kept per user (users.gui), as the client keeps it between logins. */
int aaApi_GetActiveInterface(void) { return cur ? ONE("SELECT gui FROM users WHERE id=?", "i", cur->uid) : 0; }
int aaApi_SetActiveInterface(int id)
{
	if (ONE("SELECT count(*) FROM guis WHERE id=?", "i", id) != 1) { pw_error(58003, "No such interface", NULL); return 0; }
	return exec("UPDATE users SET gui=? WHERE id=?", "ii", id, cur->uid) == 1;
}

int aaApi_SelectTable(int t) { return Q(K_TABLE, "SELECT * FROM tables WHERE id=?", "i", t); }
GETS(K_TABLE, Table)
int aaApi_SelectStorage(int id) { return Q(K_STOR, "SELECT * FROM storages WHERE id=?", "i", id); }
GETS(K_STOR, Storage)
int aaApi_SelectState(int id) { return Q(K_STATE, "SELECT * FROM states WHERE id=?", "i", id); }
GETS(K_STATE, State)
int aaApi_SelectWorkflow(int id) { return Q(K_WF, "SELECT * FROM workflows WHERE id=?", "i", id); }
GETS(K_WF, Workflow)
int aaApi_SelectEnvValListItems(int env, int table, int col, int id)
{
	return Q(K_VAL, "SELECT * FROM valuelists WHERE " ANY(1, "env_id") " AND " ANY(2, "table_id") " AND " ANY(3, "column_id") " AND " ANY(4, "id")
		" ORDER BY id", "iiii", env, table, col, id);
}
GETS(K_VAL, EnvValList)

/* attribute values: rows of an environment's attribute table linked to documents */
static char *tname(int t) { return TXT("SELECT name FROM tables WHERE id=?", "i", t); }

static int linkdata(Sel *s, int t, int p, int d)
{
	char *tn = tname(t), *sql = sqlite3_mprintf("SELECT * FROM \"%w\" WHERE rowid IN "
		"(SELECT attr_no FROM links WHERE table_id=?1 AND project_id=?2 AND document_id=?3) ORDER BY rowid", tn ? tn : "");
	int n = tn ? pw_query(s, sql, "iii", t, p, d) : -1;
	free(tn);
	sqlite3_free(sql);
	return n;
}

int aaApi_SelectLinkDataByObject(int t, int type, int p, int d, const wc *where, int *ncol, const int *colIds, int flags)
{
	*ncol = Q(K_LDCOL, COLS, "i", t);
	return linkdata(&sel[K_LDATA], t, p, d);
}
Sel *aaApi_SelectLinkDataDataBuffer(int t, int type, int p, int d, const char *where, int n, int *colIds, unsigned flags)
{
	Sel *b = calloc(1, sizeof(Sel));
	linkdata(b, t, p, d);
	return b;
}
GETN(K_LDCOL, LinkDataColumn)
GETS(K_LDCOL, LinkDataColumn)
const wc *aaApi_GetLinkDataColumnValue(int r, int c) { return u16(pw_cell(&sel[K_LDATA], r, c)); }
int aaApi_SelectLinks(int p, int d) { return Q(K_LINK, "SELECT * FROM links WHERE project_id=? AND document_id=? ORDER BY rowid", "ii", p, d); }
GETS(K_LINK, Link)

static int stage(Staged *s, int *n, int t, int c, const wc *v)
{
	if (*n == 64) return 0;
	s[*n] = (Staged){ t, c, u8(v) };
	(*n)++;
	return 1;
}
static void unstage(Staged *s, int *n) { while (*n) free(s[--*n].v); }
int aaApi_SetLinkDataColumnValue(int t, int c, const wc *v) { return stage(ins, &nins, t, c, v); }
int aaApi_UpdateLinkDataColumnValue(int t, int c, const wc *v) { return stage(upd, &nupd, t, c, v); }
int aaApi_FreeLinkDataInsertDesc(void) { unstage(ins, &nins); return 1; }
int aaApi_FreeLinkDataUpdateDesc(void) { unstage(upd, &nupd); return 1; }

/* Writes the values staged for table t: a new row (rec 0, returns its number) or row rec (returns 1); -1 on error. */
static int store(Staged *s, int n, int t, int rec)
{
	char *tn = tname(t);
	sqlite3_str *q = sqlite3_str_new(NULL), *vals = sqlite3_str_new(NULL);
	int k = 0;
	sqlite3_str_appendf(q, rec ? "UPDATE \"%w\" SET " : "INSERT INTO \"%w\"(", tn ? tn : "");
	for (int i = 0; i < n; i++) {
		if (s[i].t != t || Q(K_TMP, COLS " WHERE cid+1=?2", "ii", t, s[i].c) != 1) continue;
		sqlite3_str_appendf(q, rec ? "%s\"%w\"=?" : "%s\"%w\"", k ? "," : "", pw_cell(&sel[K_TMP], 0, 1));
		sqlite3_str_appendf(vals, "%s?", k++ ? "," : "");
	}
	char *v = sqlite3_str_finish(vals), *sql;
	if (rec) sqlite3_str_appendf(q, " WHERE rowid=?");
	else sqlite3_str_appendf(q, ") VALUES(%s)", v);
	sql = sqlite3_str_finish(q);
	sqlite3_stmt *st = tn && k ? prep(sql, NULL) : NULL;
	for (int i = 0, j = 1; st && i < n; i++)
		if (s[i].t == t && Q(K_TMP, COLS " WHERE cid+1=?2", "ii", t, s[i].c) == 1) sqlite3_bind_text(st, j++, s[i].v, -1, SQLITE_STATIC);
	if (st && rec) sqlite3_bind_int(st, k + 1, rec);
	int r = -1;
	if (st && sqlite3_step(st) == SQLITE_DONE) r = rec ? sqlite3_changes(cur->db) : sqlite3_last_insert_rowid(cur->db);
	else if (cur) pw_error(58004, st ? sqlite3_errmsg(cur->db) : "No values for the attribute table", sql);
	sqlite3_finalize(st);
	sqlite3_free(v); sqlite3_free(sql); free(tn);
	return r;
}

static int linkto(int t, int type, int rec, int p, int d) { return exec("INSERT INTO links VALUES(?,?,?,?,?)", "iiiii", t, type, rec, p, d) == 1; }

int aaApi_CreateLinkDataAndLink(int t, int type, int p, int d, int *col, wc *errbuf, int n)
{
	int rec = store(ins, nins, t, 0);
	if (rec < 0 && n > 0) u16cpy(errbuf, "Cannot store the attribute values", n);
	return rec > 0 && linkto(t, type, rec, p, d);
}

int aaApi_CreateEnvAttr(int t, Linkage *l, int *rec)
{
	*rec = store(ins, nins, t, 0);
	return *rec > 0 && linkto(t, l->type, *rec, l->proj, l->doc);
}

int aaApi_UpdateEnvAttr(int t, int rec) { return rec > 0 && store(upd, nupd, t, rec) == 1; }

/* SQL */
int aaApi_SqlSelect(const char *sql, void *bind, int *ncol)
{
	int n = Q(K_SQL, sql, NULL);
	*ncol = sel[K_SQL].cols;
	return n;
}
int aaApi_SqlSelectGetColumnCount(void) { return sel[K_SQL].cols; }
Sel *aaApi_SqlSelectDataBuffer(const wc *sql, void *bind)
{
	Sel *b = calloc(1, sizeof(Sel));
	char *s = u8(sql);
	pw_query(b, s, NULL);
	free(s);
	return b;
}
const wc *aaApi_SqlSelectDataBufGetStringProperty(Sel *b, int p, int c) { return b && p == 1 && c >= 0 && c < b->cols ? u16(b->names[c]) : NULL; }
const wc *aaApi_SqlSelectDataBufGetValue(Sel *b, int r, int c) { return u16(pw_cell(b, r, c)); }
