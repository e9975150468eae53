/* Stand-in for the GS engine program sscad.exe (RenveVel/sscad.exe), built with the GsData64 stand-in it writes through.
 * It reads the hand-off file c:\renvevel\renvevel.pat (below the working folder, as MONO_IOMAP maps it): line 1 the GS
 * project <folder>\<name>.prj, line 2 the mode. On a PKPM or YJK hand-off it makes that GS project, as the engine does
 * from the other program's model, whose conversion is not rebuilt here: an empty .prj and a store of one 3 m storey (the
 * add-in's default storey height, TLayerInform.m_fJianHeigh; one standard layer) with no members. Any other mode: it runs and
 * exits 0. */
#include "gsdata64.c"

static void ReadLine(FILE *f, char *s, int n)
{
	if (!f || !fgets(s, n, f)) s[0] = 0;
	s[strcspn(s, "\r\n")] = 0;
}

int main(void)
{
	char prj[1024], mode[64];
	FILE *f = fopen("c:/renvevel/renvevel.pat", "r");
	if (!f) f = fopen("C:/renvevel/renvevel.pat", "r");
	ReadLine(f, prj, sizeof prj);
	ReadLine(f, mode, sizeof mode);
	char *p = strncmp(prj, "\xef\xbb\xbf", 3) ? prj : prj + 3; /* the add-in writes it in its default encoding, UTF-8 with a mark under Mono */
	if (f) fclose(f);
	if (strcmp(mode, "PKPM") && strcmp(mode, "YJK")) return 0;
	for (char *c = p; *c; c++) if (*c == '\\') *c = '/';
	if (!(f = fopen(p, "ab"))) return 1;
	fclose(f);
	InitRENVEVEL(p);
	ClearAll();
	int n = 1, std = 1;
	float h = 3.0f;
	SetLayerHeight(&n, &h);
	SetStdLayerInform(&n, &std);
	return Save() ? 0 : 1;
}
