/*
 * Stand-in for the SCADA configuration's native DB3Utils library (built as DB3Utils.dll, an
 * ELF shared object under the name that LoadLibrary looks for): the six dBase calls that
 * cCitectDatabase binds, reading real .dbf files through shapelib. 0 means success.
 */
#include <shapefil.h>
#include <stdlib.h>
#include <string.h>

#define MAX_DATABASES 64

typedef struct {
    DBFHandle dbf;
    int record;
} Database;

static Database databases[MAX_DATABASES + 1];

static Database *database(short h)
{
    return h >= 1 && h <= MAX_DATABASES && databases[h].dbf ? &databases[h] : NULL;
}

/* The first record from 'from' on that is not deleted: 0, or 1 past the last record. */
static short seek(Database *db, int from)
{
    int count = DBFGetRecordCount(db->dbf);
    for (db->record = from; db->record < count; db->record++) {
        if (!DBFIsRecordDeleted(db->dbf, db->record))
            return 0;
    }
    return 1;
}

short DbaOpen(const char *sDatabase, short *hDatabase, short iMode)
{
    (void)iMode;
    char *path = strdup(sDatabase);
    for (char *p = path; *p; p++) {
        if (*p == '\\')
            *p = '/';
    }
    DBFHandle dbf = DBFOpen(path, "rb");
    free(path);
    if (!dbf)
        return 1;
    for (short h = 1; h <= MAX_DATABASES; h++) {
        if (!databases[h].dbf) {
            databases[h].dbf = dbf;
            databases[h].record = -1;
            *hDatabase = h;
            return 0;
        }
    }
    DBFClose(dbf);
    return 1;
}

short DbaClose(short hDatabase)
{
    Database *db = database(hDatabase);
    if (!db)
        return 1;
    DBFClose(db->dbf);
    db->dbf = NULL;
    return 0;
}

short DbaSize(short hDatabase, int *iRecords)
{
    Database *db = database(hDatabase);
    if (!db)
        return 1;
    *iRecords = DBFGetRecordCount(db->dbf);
    return 0;
}

short DbaFirstRec(short hDatabase)
{
    Database *db = database(hDatabase);
    return db ? seek(db, 0) : 1;
}

short DbaNextRec(short hDatabase)
{
    Database *db = database(hDatabase);
    return db ? seek(db, db->record + 1) : 1;
}

/* Points ptrString at the field's text in the current record; non-zero, pointer untouched, when absent. */
short DbaFldNameGetDataPtr(short hDatabase, const char *sFieldName, const char **ptrString)
{
    Database *db = database(hDatabase);
    int field = db ? DBFGetFieldIndex(db->dbf, sFieldName) : -1;
    if (field < 0 || db->record < 0 || db->record >= DBFGetRecordCount(db->dbf))
        return 1;
    const char *text = DBFReadStringAttribute(db->dbf, db->record, field);
    if (!text)
        return 1;
    *ptrString = text;
    return 0;
}
