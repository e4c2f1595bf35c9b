/* MFC_IF_LicManager.c: Stand-in fuer die Lizenzverwaltung MFC_IF_LicManager.dll des Herstellers,
 * eine Windows-DLL, die hier nicht zu haben ist. Gebaut als libMFC_IF_LicManager.so, wo Mono sie unter
 * dem Namen der DLL findet. Sie haelt keine Lizenz, nimmt keine Nummer an und macht keine: jede Pruefung,
 * jedes Setzen, Erzeugen und Crypten gibt LIC_VERWEIGERT und keinen String zurueck.
 * Strings, die sie herausgibt, sind mit malloc geholt: der Wrapper gibt sie mit Marshal.FreeHGlobal frei. */
#include <dirent.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>

#define LIC_VERWEIGERT (-100)
#define KEINE_MAC (-2)

static char *Kopie(const char *sText)
{
    char *sRueck = malloc(strlen(sText) + 1);
    if (sRueck != NULL)
        strcpy(sRueck, sText);
    return sRueck;
}

static int Verweigert(char **hOut)
{
    *hOut = NULL;
    return LIC_VERWEIGERT;
}

static int KeineNummer(char **hOut)
{
    *hOut = Kopie("");
    return LIC_VERWEIGERT;
}

int GetInfo(char **hMessage)
{
    *hMessage = Kopie("MFC_IF_LicManager Stand-in: keine Lizenzverwaltung, jede Pruefung wird verweigert");
    return 0;
}

int Get_Error(int iErrNr, char **hText)
{
    char sText[128];

    if (iErrNr == -1)
        snprintf(sText, sizeof sText, "Keine Nummer angegeben");
    else if (iErrNr == LIC_VERWEIGERT)
        snprintf(sText, sizeof sText, "Lizenzverwaltung verweigert: keine Lizenz vorhanden");
    else
        snprintf(sText, sizeof sText, "Unbekannter Fehler %d", iErrNr);
    *hText = Kopie(sText);
    return 0;
}

/* SN-funktionen */
int SN_GetCollectionNr(char *hSN) { (void)hSN; return LIC_VERWEIGERT; }
int SN_Test(char *hSN) { (void)hSN; return LIC_VERWEIGERT; }
int SN_SetNumber(char *hSN) { (void)hSN; return LIC_VERWEIGERT; }
int SN_GetNumber(char **hSN) { return KeineNummer(hSN); }
int SN_GetActivePositions(char **hPosList) { return KeineNummer(hPosList); }
int SN_ContainesUpdates(void) { return 0; }

int SN_MakeSerial(int iCollectionNumber, int iSelectionCounter, char *hPositionList, char **hSerialNr)
{
    (void)iCollectionNumber; (void)iSelectionCounter; (void)hPositionList;
    return Verweigert(hSerialNr);
}

/* RN-funktionen */
int RN_SetNumber(char *hRN) { (void)hRN; return LIC_VERWEIGERT; }
int RN_GetNumber(char **hRN) { return KeineNummer(hRN); }
int RN_Check(char *hRN) { (void)hRN; return LIC_VERWEIGERT; }
int RN_CheckRNtoSN(char *hSN) { (void)hSN; return LIC_VERWEIGERT; }

/* MAC der ersten Netzwerkschnittstelle ausser loopback, aus /sys/class/net */
int RN_GetMacID(char **hMAC)
{
    struct dirent **pListe;
    char sPfad[300], sMac[64] = "";
    int iAnz = scandir("/sys/class/net", &pListe, NULL, alphasort);
    int i;

    for (i = 0; i < iAnz; i++)
    {
        FILE *f;
        if (sMac[0] == 0 && pListe[i]->d_name[0] != '.' && strcmp(pListe[i]->d_name, "lo") != 0)
        {
            snprintf(sPfad, sizeof sPfad, "/sys/class/net/%s/address", pListe[i]->d_name);
            f = fopen(sPfad, "r");
            if (f != NULL)
            {
                if (fgets(sMac, sizeof sMac, f) == NULL)
                    sMac[0] = 0;
                sMac[strcspn(sMac, "\n")] = 0;
                fclose(f);
            }
        }
        free(pListe[i]);
    }
    if (iAnz >= 0)
        free(pListe);

    if (sMac[0] == 0)
    {
        *hMAC = NULL;
        return KEINE_MAC;
    }
    *hMAC = Kopie(sMac);
    return 0;
}

int RN_MakeRequest(char *hSN, char *hMac, char **hRequestNr)
{
    (void)hSN; (void)hMac;
    return Verweigert(hRequestNr);
}

/* AN-funktionen */
int AN_SetNumber(char *hAN) { (void)hAN; return LIC_VERWEIGERT; }
int AN_GetNumber(char **hAN) { return KeineNummer(hAN); }
int AN_Check(char *hAN) { (void)hAN; return LIC_VERWEIGERT; }
int AN_GetTimeType(void) { return 0; }
int AN_GetTime(void) { return 0; }
int AN_GetLicenceType(void) { return 0; }
int AN_GetLicencesCount(void) { return 0; }
int AN_MatchAgainst(char *hSN, char *hRN) { (void)hSN; (void)hRN; return LIC_VERWEIGERT; }

int AN_MakeActivationNumber(char *hRN, int iTimeType, int iTime, int iLicencesCount, char **hAN)
{
    (void)hRN; (void)iTimeType; (void)iTime; (void)iLicencesCount;
    return Verweigert(hAN);
}

/* crypt-funktionen */
int CR_CryptActivationNr(char *hAN, char **hCAN) { (void)hAN; return Verweigert(hCAN); }
int CR_DeCryptActivationNr(char *hCAN, char **hAN) { (void)hCAN; return Verweigert(hAN); }
