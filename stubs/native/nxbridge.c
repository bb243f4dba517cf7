/* Stand-in for NX's native libraries: not NX. Answers the plug-in's [DllImport]s of libugmr,
 * libpart, libsyss and libpdi (mapped here by LibPdiZ.dll.config) by calling back into
 * the NXOpen stand-in's managed session model, which registers its callbacks at load. */
#include <stdlib.h>

typedef unsigned int tag_t;
enum { SET_ATTR, SET_MODIFIED, POINTER_OF_TAG, ROOT_OBJECT, CREATE_CONTAINER, DELETE_CONTAINER,
       DEFAULT_DETAILS, PDI_TAGS, PROP_STRING, PROP_LOGICAL, SET_PROP, N_CALLBACKS };
static void *cb[N_CALLBACKS];

void nxbridge_register(int index, void *fn) { cb[index] = fn; }

#define CALL(i, ret, args) ((ret (*) args) cb[i])

void UGMGR__set_read_only_part_attr(tag_t part, const char *name, const char *value)
{ CALL(SET_ATTR, void, (tag_t, const char *, const char *))(part, name, value); }

void PART_set_modified(tag_t part) { CALL(SET_MODIFIED, void, (tag_t))(part); }

void *TAG_ask_pointer_of_tag(tag_t tag) { return CALL(POINTER_OF_TAG, void *, (tag_t))(tag); }
void *OM_ask_root_object(const void *pointer) { return CALL(ROOT_OBJECT, void *, (const void *))(pointer); }
void SM_free(void *p) { free(p); }

int PDI_create_container(const char *name, const char *desc, tag_t *tag)
{ return CALL(CREATE_CONTAINER, int, (const char *, const char *, tag_t *))(name, desc, tag); }
int PDI_delete_container(tag_t tag) { return CALL(DELETE_CONTAINER, int, (tag_t))(tag); }

void UGMGR_ask_default_container_details(int *count, tag_t **tags, char ***names)
{ CALL(DEFAULT_DETAILS, void, (int *, tag_t **, char ***))(count, tags, names); }

int PDI_ask_part_pdi_tags(tag_t part, tag_t *item, tag_t *rev)
{ return CALL(PDI_TAGS, int, (tag_t, tag_t *, tag_t *))(part, item, rev); }
int PDI_ask_property_string(tag_t obj, const char *name, char **value)
{ return CALL(PROP_STRING, int, (tag_t, const char *, char **))(obj, name, value); }
int PDI_ask_property_logical(tag_t obj, const char *name, unsigned char *value)
{ return CALL(PROP_LOGICAL, int, (tag_t, const char *, unsigned char *))(obj, name, value); }
int PDI_set_property_string(tag_t obj, const char *name, const char *value)
{ return CALL(SET_PROP, int, (tag_t, const char *, const char *))(obj, name, value); }
