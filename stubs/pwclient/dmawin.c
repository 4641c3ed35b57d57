/* Stands in for the ProjectWise client's dmawin.dll: its dialogs as plain zenity dialogs. With the setting
   PW_DIALOG_CHOICE set, no dialog shows and its text is the answer (an item's label; "user|password" at login). */
#define _GNU_SOURCE
#include "pw.h"
#include <spawn.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <sys/wait.h>

extern char **environ;
typedef struct { unsigned mask, flags; void *hwnd; const wc *title; int project, doc, count; int *projects, *docs; } OpenDocsParam;

/* The answer typed or picked, or NULL on cancel. */
static char *answer(char **argv)
{
	const char *preset = getenv("PW_DIALOG_CHOICE");
	if (preset) return strdup(preset);
	int fd[2], st = -1;
	pid_t pid;
	char buf[4096] = "";
	posix_spawn_file_actions_t fa;
	if (pipe(fd)) return NULL;
	posix_spawn_file_actions_init(&fa);
	posix_spawn_file_actions_adddup2(&fa, fd[1], 1);
	posix_spawn_file_actions_addclose(&fa, fd[0]);
	int ok = !posix_spawnp(&pid, "zenity", &fa, NULL, argv, environ);
	close(fd[1]);
	FILE *f = fdopen(fd[0], "r");
	if (!fgets(buf, sizeof buf, f)) *buf = 0;
	fclose(f);
	posix_spawn_file_actions_destroy(&fa);
	if (ok) waitpid(pid, &st, 0);
	buf[strcspn(buf, "\n")] = 0;
	return ok && st == 0 ? strdup(buf) : NULL;
}

/* Index of the label picked from the list, or -1. */
static int pick(const char *title, Sel *s, int col)
{
	char **argv = calloc(s->rows + 6, sizeof(char *)), *t = NULL;
	int n = 0, r = -1;
	if (asprintf(&t, "--title=%s", title ? title : "") < 0) t = NULL;
	argv[n++] = "zenity"; argv[n++] = "--list"; argv[n++] = t; argv[n++] = "--column=Name";
	for (int i = 0; i < s->rows; i++) argv[n++] = (char *)pw_cell(s, i, col);
	char *a = answer(argv);
	for (int i = 0; a && i < s->rows && r < 0; i++)
		if (!strcmp(a, pw_cell(s, i, col))) r = i;
	free(a); free(t); free(argv);
	return r;
}

#define FOLDERS "WITH RECURSIVE t(id,path) AS (SELECT id,name FROM projects WHERE parent_id=0 " \
	"UNION ALL SELECT p.id,t.path||'\\'||p.name FROM projects p JOIN t ON p.parent_id=t.id) "

int aaApi_LoginDlgExt(void *hwnd, const char *title, int flags, char *ds, int len, const char *user, const char *pwd, const char *schema)
{
	char *t = NULL, *txt = NULL;
	if (!*ds) {
		Sel s = { 0 };
		int n = aaApi_SelectDatasources();
		s.rows = n; s.cols = 1; s.v = calloc(n + 1, sizeof(char *));
		for (int i = 0; i < n; i++) s.v[i] = (char *)aaApi_GetDatasourceName(i);
		int i = pick(title, &s, 0);
		free(s.v);
		if (i < 0) return 2;
		snprintf(ds, len, "%s", aaApi_GetDatasourceName(i));
	}
	if (asprintf(&t, "--title=%s", title ? title : "") < 0 || asprintf(&txt, "--text=%s", ds) < 0) return 0;
	char *argv[] = { "zenity", "--forms", t, txt, "--add-entry=User", "--add-password=Password", NULL };
	char *a = answer(argv), *sep = a ? strchr(a, '|') : NULL;
	int r = 2;
	if (sep) {
		*sep = 0;
		wc *w = malloc(strlen(ds) * 2 + 2), *u = malloc(strlen(a) * 2 + 2), *p = malloc(strlen(sep + 1) * 2 + 2);
		u16cpy(w, ds, strlen(ds) + 1); u16cpy(u, a, strlen(a) + 1); u16cpy(p, sep + 1, strlen(sep + 1) + 1);
		r = aaApi_Login(0, w, u, p, NULL) ? 1 : 0;
		free(w); free(u); free(p);
	}
	free(a); free(t); free(txt);
	return r;
}

int aaApi_SelectProjectDlg2(void *hwnd, const wc *title, const wc *root, unsigned flags, void *icon, int *project)
{
	static Sel s;
	char *t = u8(title);
	int i = pw_query(&s, FOLDERS "SELECT id,path FROM t ORDER BY path", NULL) > 0 ? pick(t, &s, 1) : -1;
	if (i >= 0) *project = atoi(pw_cell(&s, i, 0));
	free(t);
	return i < 0 ? 2 : 1;
}

int aaApi_DocumentSelectDlg(OpenDocsParam *p)
{
	static int project, doc;
	static Sel s;
	char *t = u8(p->title);
	int i = pw_query(&s, FOLDERS "SELECT d.project_id,d.id,t.path||'\\'||d.name FROM documents d JOIN t ON t.id=d.project_id "
		"WHERE d.original_no=0 ORDER BY 3", NULL) > 0 ? pick(t, &s, 2) : -1;
	if (i >= 0) {
		project = atoi(pw_cell(&s, i, 0)); doc = atoi(pw_cell(&s, i, 1));
		p->count = 1; p->projects = &project; p->docs = &doc;
	}
	free(t);
	return i < 0 ? 2 : 1;
}
