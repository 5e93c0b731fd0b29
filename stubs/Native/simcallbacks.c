/* Stands in for the three native callback functions that the process simulator (host) hands to
   the electrolyte wizard (LaunchElectrolyteWizard): real native entry points, which forward what
   they receive to handlers set by the managed simulator stand-in (stubs/Simulator).
   Build: gcc -shared -fPIC -O2 -o libsimcallbacks.so simcallbacks.c */
typedef int (*alias_fn)(const char *alias);
typedef int (*rxn_fn)(const char *type, const char *basis, const int *compListSize, char **compAliases,
	const double *stoicCoeffs, const double *eqConsts);

static alias_fn compound_handler, henry_handler;
static rxn_fn rxn_handler;

static int compound_callback(const char *alias)
{
	return compound_handler ? compound_handler(alias) : 0;
}

static int henry_callback(const char *alias)
{
	return henry_handler ? henry_handler(alias) : 0;
}

static int rxn_callback(const char *type, const char *basis, const int *compListSize, char **compAliases,
	const double *stoicCoeffs, const double *eqConsts)
{
	return rxn_handler ? rxn_handler(type, basis, compListSize, compAliases, stoicCoeffs, eqConsts) : 0;
}

/* Sets the handlers (NULL clears them) and returns the addresses of the three callbacks. */
void sim_set_handlers(alias_fn compound, alias_fn henry, rxn_fn rxn, void **compoundFn, void **rxnFn, void **henryFn)
{
	compound_handler = compound;
	henry_handler = henry;
	rxn_handler = rxn;
	*compoundFn = (void *)compound_callback;
	*rxnFn = (void *)rxn_callback;
	*henryFn = (void *)henry_callback;
}
