/*
 * Stand-in for the Microsoft Access ODBC driver, which is Windows-only (not a defect: see the
 * README). It is linked against Debian's SQLite ODBC driver, which answers every call this file
 * does not define, so bd.mdb is an SQLite file here. Only what Access and SQLite read differently
 * is changed:
 * - SQLDriverConnect: the Dbq path loses its "file:" prefix, "\" becomes "/", and it is handed on
 *   as Database=, with NoCreat=1 because Access does not create a missing file either.
 * - SQLExecDirect and SQLPrepare: the Access column type Counter (an autonumber) becomes INTEGER,
 *   which SQLite numbers by itself in an INTEGER PRIMARY KEY column.
 * Built by stubs/build.sh, which registers it in stubs/odbcinst.ini.
 */
#define _GNU_SOURCE
#include <ctype.h>
#include <dlfcn.h>
#include <stdlib.h>
#include <string.h>
#include <sql.h>
#include <sqlext.h>

typedef SQLRETURN (*conectar_t)(SQLHDBC, SQLHWND, SQLCHAR *, SQLSMALLINT, SQLCHAR *, SQLSMALLINT,
                                SQLSMALLINT *, SQLUSMALLINT);
typedef SQLRETURN (*sentencia_t)(SQLHSTMT, SQLCHAR *, SQLINTEGER);

static char *copia(const SQLCHAR *texto, SQLINTEGER largo)
{
    size_t n = largo == SQL_NTS ? strlen((const char *)texto) : (size_t)largo;
    char *s = malloc(n + 1);
    memcpy(s, texto, n);
    s[n] = '\0';
    return s;
}

SQLRETURN SQL_API SQLDriverConnect(SQLHDBC dbc, SQLHWND ventana, SQLCHAR *entrada, SQLSMALLINT largo,
                                   SQLCHAR *salida, SQLSMALLINT max, SQLSMALLINT *largoSalida,
                                   SQLUSMALLINT completar)
{
    conectar_t sqlite = (conectar_t)dlsym(RTLD_NEXT, "SQLDriverConnect");
    char *cadena = copia(entrada, largo);
    const char *dbq = "";
    size_t n = 0;
    for (char *p = cadena; *p; p++)
    {
        if ((p == cadena || p[-1] == ';') && strncasecmp(p, "dbq=", 4) == 0)
        {
            dbq = p + 4;
            if (strncasecmp(dbq, "file:", 5) == 0)
                dbq += 5;
            n = strcspn(dbq, ";");
            break;
        }
    }
    char *nueva = malloc(n + 32);
    strcpy(nueva, "Database=");
    strncat(nueva, dbq, n);
    strcat(nueva, ";NoCreat=1");
    for (char *p = nueva; *p; p++)
        if (*p == '\\')
            *p = '/';
    SQLRETURN r = sqlite(dbc, ventana, (SQLCHAR *)nueva, SQL_NTS, salida, max, largoSalida, completar);
    free(nueva);
    free(cadena);
    return r;
}

/* Counter as a whole word outside quotes and backticks becomes INTEGER (both are 7 letters). */
static char *traduce(const SQLCHAR *texto, SQLINTEGER largo)
{
    char *sql = copia(texto, largo);
    char comilla = 0;
    for (char *p = sql; *p; p++)
    {
        if (comilla)
            comilla = *p == comilla ? 0 : comilla;
        else if (*p == '`' || *p == '\'' || *p == '"' || *p == '[')
            comilla = *p == '[' ? ']' : *p;
        else if (strncasecmp(p, "counter", 7) == 0 && (p == sql || !(isalnum((unsigned char)p[-1]) || p[-1] == '_'))
                 && !(isalnum((unsigned char)p[7]) || p[7] == '_'))
            memcpy(p, "INTEGER", 7);
    }
    return sql;
}

static SQLRETURN sentencia(const char *nombre, SQLHSTMT stmt, SQLCHAR *texto, SQLINTEGER largo)
{
    sentencia_t sqlite = (sentencia_t)dlsym(RTLD_NEXT, nombre);
    char *sql = traduce(texto, largo);
    SQLRETURN r = sqlite(stmt, (SQLCHAR *)sql, SQL_NTS);
    free(sql);
    return r;
}

SQLRETURN SQL_API SQLExecDirect(SQLHSTMT stmt, SQLCHAR *texto, SQLINTEGER largo)
{
    return sentencia("SQLExecDirect", stmt, texto, largo);
}

SQLRETURN SQL_API SQLPrepare(SQLHSTMT stmt, SQLCHAR *texto, SQLINTEGER largo)
{
    return sentencia("SQLPrepare", stmt, texto, largo);
}
