/*
 * Stand-in for the SCADA runtime's CtAPI client library (built as CtAPI.dll into the sample
 * installation's BIN folder). The runtime itself, a server that commands plant devices, is not
 * rebuilt: this plays a running runtime that holds tag values in memory, with the twelve calls
 * that cCitectAPI binds. Non-zero means success; handles are small positive numbers.
 */
#include <string.h>
#include <strings.h>

#define MAX_CONNECTIONS 16
#define MAX_TAGS 1024
#define MAX_LISTS 256
#define MAX_LIST_TAGS 4096
#define NAME_SIZE 80
#define VALUE_SIZE 256

typedef struct {
    char name[NAME_SIZE];
    char value[VALUE_SIZE];
} Tag;

typedef struct {
    int list;                   /* the list it belongs to, 0 when the slot is free */
    char name[NAME_SIZE];
    char value[VALUE_SIZE];     /* as of the last ctListRead */
    int has_value;
} ListTag;

static int connections[MAX_CONNECTIONS + 1];
static int lists[MAX_LISTS + 1];            /* the connection of each list, 0 when free */
static Tag tags[MAX_TAGS];
static int tag_count;
static ListTag list_tags[MAX_LIST_TAGS + 1];

static int connected(int h)
{
    return h >= 1 && h <= MAX_CONNECTIONS && connections[h];
}

static int valid_list(int h)
{
    return h >= 1 && h <= MAX_LISTS && lists[h];
}

static ListTag *list_tag(int h)
{
    return h >= 1 && h <= MAX_LIST_TAGS && list_tags[h].list ? &list_tags[h] : NULL;
}

static Tag *find_tag(const char *name)
{
    for (int i = 0; i < tag_count; i++) {
        if (strcasecmp(tags[i].name, name) == 0)
            return &tags[i];
    }
    return NULL;
}

static void copy(char *to, const char *from, int size)
{
    size_t n = strlen(from);
    if (size <= 0)
        return;
    if (n > (size_t)size - 1)
        n = (size_t)size - 1;
    memcpy(to, from, n);
    to[n] = 0;
}

static int write_tag(const char *name, const char *value)
{
    Tag *tag = find_tag(name);
    if (!tag) {
        if (tag_count == MAX_TAGS || strlen(name) >= NAME_SIZE)
            return 0;
        tag = &tags[tag_count++];
        copy(tag->name, name, NAME_SIZE);
    }
    copy(tag->value, value, VALUE_SIZE);
    return 1;
}

int ctOpen(const char *sComputer, const char *sUser, const char *sPassword, int iOpenType)
{
    (void)sComputer, (void)sUser, (void)sPassword, (void)iOpenType;
    for (int h = 1; h <= MAX_CONNECTIONS; h++) {
        if (!connections[h]) {
            connections[h] = 1;
            return h;
        }
    }
    return 0;
}

int ctListFree(int hList);

/* Ends the connection, and frees the lists made through it. */
int ctClose(int hCtAPI)
{
    if (!connected(hCtAPI))
        return 0;
    for (int l = 1; l <= MAX_LISTS; l++) {
        if (lists[l] == hCtAPI)
            ctListFree(l);
    }
    connections[hCtAPI] = 0;
    return 1;
}

int ctTagRead(int hCtAPI, const char *sTag, char *sValue, int iValueLength)
{
    Tag *tag = connected(hCtAPI) ? find_tag(sTag) : NULL;
    if (!tag)
        return 0;
    copy(sValue, tag->value, iValueLength);
    return 1;
}

int ctTagWrite(int hCtAPI, const char *sTag, const char *sValue)
{
    return connected(hCtAPI) && write_tag(sTag, sValue);
}

int ctListNew(int hCtAPI, int iMode)
{
    (void)iMode;
    if (!connected(hCtAPI))
        return 0;
    for (int h = 1; h <= MAX_LISTS; h++) {
        if (!lists[h]) {
            lists[h] = hCtAPI;
            return h;
        }
    }
    return 0;
}

int ctListFree(int hList)
{
    if (!valid_list(hList))
        return 0;
    for (int t = 1; t <= MAX_LIST_TAGS; t++) {
        if (list_tags[t].list == hList)
            list_tags[t].list = 0;
    }
    lists[hList] = 0;
    return 1;
}

int ctListAdd(int hList, const char *sTag)
{
    if (!valid_list(hList) || strlen(sTag) >= NAME_SIZE)
        return 0;
    for (int h = 1; h <= MAX_LIST_TAGS; h++) {
        if (!list_tags[h].list) {
            list_tags[h].list = hList;
            copy(list_tags[h].name, sTag, NAME_SIZE);
            list_tags[h].has_value = 0;
            return h;
        }
    }
    return 0;
}

int ctListDelete(int hTag)
{
    ListTag *tag = list_tag(hTag);
    if (!tag)
        return 0;
    tag->list = 0;
    return 1;
}

/* Takes the current value of every tag of the list; a tag never written has none. */
int ctListRead(int hList, void *pctOverlapped)
{
    (void)pctOverlapped;
    if (!valid_list(hList))
        return 0;
    for (int t = 1; t <= MAX_LIST_TAGS; t++) {
        if (list_tags[t].list == hList) {
            Tag *tag = find_tag(list_tags[t].name);
            list_tags[t].has_value = tag != NULL;
            if (tag)
                copy(list_tags[t].value, tag->value, VALUE_SIZE);
        }
    }
    return 1;
}

int ctListWrite(int hTag, const char *sValue, void *pctOverlapped)
{
    (void)pctOverlapped;
    ListTag *tag = list_tag(hTag);
    return tag && write_tag(tag->name, sValue);
}

int ctListData(int hTag, char *sValue, int iLength, int iMode)
{
    (void)iMode;
    ListTag *tag = list_tag(hTag);
    if (!tag || !tag->has_value)
        return 0;
    copy(sValue, tag->value, iLength);
    return 1;
}

/* Only the ServerInfo("Client", 0) call, which asks whether the runtime runs, is known. */
int ctCicode(int hCtAPI, const char *sCmd, int hWin, int nMode, char *sResult, int iResultLength,
             void *pctOverlapped)
{
    (void)hWin, (void)nMode, (void)pctOverlapped;
    if (!connected(hCtAPI) || strcasecmp(sCmd, "ServerInfo(\"Client\", 0)") != 0)
        return 0;
    copy(sResult, "1", iResultLength);
    return 1;
}
