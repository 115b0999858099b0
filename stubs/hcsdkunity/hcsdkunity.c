/*
 * Stand-in for the native plug-in hcsdkunity: the entry points that the SDK calls, written from
 * its callers. It keeps its state in memory and plays the device's profile storage, the game
 * server, the sign-in/social service, the app store (it never takes money), the offer, bonus,
 * article and ad servers, the strings manager and the SDK's windows. Server-side data comes from
 * the properties file "kdsch" in the current directory, read at init. Every callback is delivered
 * from inside the call that asks for it. Each visible effect prints one line "[hcsdkunity] ...".
 * PNG decoding is handed to libpng.
 */
#include <png.h>
#include <stdarg.h>
#include <stdint.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <time.h>

#define HC_RESULT_OK 0
#define HC_RESULT_EVENT_HANDLED 1
#define HC_RESULT_ERROR -1
#define PURCHASE_STATE_PURCHASED 0
#define PURCHASE_STATE_CANCELED 1

#define MAX_PROPS 256
#define MAX_ITEMS 32
#define MAX_TABLES 8
#define MAX_DATA 32
#define MAX_EVENTS 64

/* ---- callbacks, as Core.Initialize and the API hand them over ---- */
static void (*submit_score_cb)(int, int, int, int);
static void (*get_scores_cb)(int, int *, char **, char **, int, int);
static void (*sync_achievements_cb)(int, int *, int *, int);
static void (*show_achievements_cb)(int);
static void (*login_cb)(int, int);
static void (*logout_cb)(int, int);
static void (*publish_cb)(int, int);
static void (*friend_list_cb)(char *, char *, char *, char *);
static void (*load_cb)(void *, int);
static void *(*save_cb)(void);
static void (*server_load_cb)(void *, int);
static void *(*server_save_cb)(void);
static void (*server_save_exists_cb)(int);
static void (*save_to_server_result_cb)(int);
static void (*load_from_server_result_cb)(int);
static void (*server_time_cb)(int64_t, int);
static void (*products_info_cb)(int, int *, char **, char **, char **, char **, char **);
static void (*purchase_cb)(int, int, char *, char *, int);
static void (*offers_cb)(int, char **, char **, char **, char **, char **);
static void (*bonuses_cb)(char **, char **, int);

/* ---- state, emptied by deinit ---- */
typedef struct { int size; unsigned char *bytes; } Blob;
typedef struct { char name[64]; Blob save; int has_score[MAX_TABLES]; int score[MAX_TABLES]; } LocalProfile;
typedef struct { int net; char key[64]; Blob value; } SocialData;
typedef struct { int id; int value; } Achievement;

static char *prop_keys[MAX_PROPS], *prop_values[MAX_PROPS];
static int prop_count;
static int initialized;
static int elapsed_ms, frames;
static const char *windows[MAX_ITEMS];
static int window_count;
static char locales[MAX_ITEMS][16];
static int locale_count, active_locale;
static LocalProfile profiles[MAX_ITEMS];
static int profile_count, active_profile = -1;
static Blob server_save;
static int has_server_save;
static int logged_in[MAX_ITEMS];
static SocialData social_data[MAX_DATA];
static int social_data_count;
static Achievement achievements[MAX_ITEMS][MAX_ITEMS];
static int achievement_count[MAX_ITEMS];
static int owned[MAX_ITEMS];
static int purchase_answer = PURCHASE_STATE_CANCELED;
static int articles_new;
static char *events[MAX_EVENTS];
static int event_count;

static void say(const char *format, ...)
{
    va_list args;
    va_start(args, format);
    printf("[hcsdkunity] ");
    vprintf(format, args);
    printf("\n");
    fflush(stdout);
    va_end(args);
}

static const char *or_empty(const char *s)
{
    return s ? s : "";
}

static char *copy_string(const char *s)
{
    return strdup(or_empty(s));
}

static void blob_set(Blob *blob, const void *bytes, int size)
{
    free(blob->bytes);
    blob->bytes = malloc(size > 0 ? size : 1);
    memcpy(blob->bytes, bytes, size);
    blob->size = size;
}

/* ---- the properties file ---- */
static void load_properties(void)
{
    char line[1024];
    FILE *f = fopen("kdsch", "r");
    if (!f)
        return;
    while (prop_count < MAX_PROPS && fgets(line, sizeof line, f)) {
        char *eq = strchr(line, '=');
        if (!eq || eq == line)
            continue;
        *eq = 0;
        line[strcspn(line, " ")] = 0;
        eq[1 + strcspn(eq + 1, "\r\n")] = 0;
        prop_keys[prop_count] = strdup(line);
        prop_values[prop_count++] = strdup(eq + 1);
    }
    fclose(f);
}

static const char *prop(const char *format, ...)
{
    char key[128];
    va_list args;
    va_start(args, format);
    vsnprintf(key, sizeof key, format, args);
    va_end(args);
    for (int i = 0; i < prop_count; i++)
        if (strcmp(prop_keys[i], key) == 0)
            return prop_values[i];
    return NULL;
}

static int prop_int(const char *key)
{
    const char *value = prop("%s", key);
    return value ? atoi(value) : 0;
}

/* Copies field number index (from 0) of a list separated by sep into out. */
static int field(const char *list, char sep, int index, char *out, size_t size)
{
    const char *start = list;
    for (; index > 0 && start; index--) {
        start = strchr(start, sep);
        if (start)
            start++;
    }
    if (!start)
        return 0;
    size_t n = strcspn(start, (char[]){sep, 0});
    if (n >= size)
        n = size - 1;
    memcpy(out, start, n);
    out[n] = 0;
    return 1;
}

/* ---- windows: while one is up, pointer events are handled; a release closes the top one ---- */
static void open_window(const char *name, const char *detail)
{
    if (window_count < MAX_ITEMS)
        windows[window_count++] = name;
    say("%s shown%s%s", name, detail ? ": " : "", or_empty(detail));
}

static int find_window(const char *name)
{
    int i = window_count - 1;
    while (i >= 0 && strcmp(windows[i], name) != 0)
        i--;
    return i;
}

static void close_window(const char *name)
{
    int i = find_window(name);
    if (i < 0)
        return;
    memmove(&windows[i], &windows[i + 1], (window_count - i - 1) * sizeof windows[0]);
    window_count--;
    say("%s closed", name);
}

int nativeIsInputBlocked(void)
{
    return window_count > 0;
}

/* ---- core ---- */
int nativeCoreInit(int width, int height, const char *locale_list, int separate_files, int achievements_count,
                   int rms_protocol, int x_key, int noGUI)
{
    char name[16];
    load_properties();
    while (locale_count < MAX_ITEMS && field(locale_list, ';', locale_count, name, sizeof name) && name[0])
        strcpy(locales[locale_count++], name);
    active_locale = 0;
    articles_new = prop_int("articles.new");
    initialized = 1;
    return HC_RESULT_OK;
}

int nativeCoreDeinit(void)
{
    if (!initialized)
        return HC_RESULT_ERROR;
    for (int i = 0; i < prop_count; i++) {
        free(prop_keys[i]);
        free(prop_values[i]);
    }
    for (int i = 0; i < profile_count; i++)
        free(profiles[i].save.bytes);
    for (int i = 0; i < social_data_count; i++)
        free(social_data[i].value.bytes);
    for (int i = 0; i < event_count; i++)
        free(events[i]);
    free(server_save.bytes);
    prop_count = initialized = elapsed_ms = frames = window_count = locale_count = active_locale = 0;
    profile_count = has_server_save = social_data_count = event_count = 0;
    active_profile = -1;
    purchase_answer = PURCHASE_STATE_CANCELED;
    memset(&server_save, 0, sizeof server_save);
    memset(logged_in, 0, sizeof logged_in);
    memset(achievement_count, 0, sizeof achievement_count);
    memset(owned, 0, sizeof owned);
    return HC_RESULT_OK;
}

int nativeCoreUpdate(int delta_ms)
{
    if (!initialized || delta_ms < 0)
        return HC_RESULT_ERROR;
    elapsed_ms += delta_ms;
    return HC_RESULT_OK;
}

int nativeCoreDraw(void)
{
    if (!initialized)
        return HC_RESULT_ERROR;
    say("frame %d drawn at %d ms: %s", ++frames, elapsed_ms, window_count ? windows[window_count - 1] : "no window");
    return HC_RESULT_OK;
}

int nativeCorePointerPressed(int id, int x, int y)
{
    return window_count ? HC_RESULT_EVENT_HANDLED : HC_RESULT_OK;
}

int nativeCorePointerMoved(int id, int x, int y)
{
    return window_count ? HC_RESULT_EVENT_HANDLED : HC_RESULT_OK;
}

int nativeCorePointerReleased(int id, int x, int y)
{
    if (!window_count)
        return HC_RESULT_OK;
    say("release of pointer %d at (%d, %d)", id, x, y);
    close_window(windows[window_count - 1]);
    return HC_RESULT_EVENT_HANDLED;
}

const char *nativeCoreGetAppVersion(void)
{
    return prop("app.version");
}

void nativeCoreShowDemoDialog(void)
{
    open_window("demo dialog", NULL);
}

/* ---- GUI, device, analytics ---- */
void nativeShowPopUp(const char *message)
{
    open_window("popup", message);
}

int nativeShowRateMe(void)
{
    open_window("rate me", NULL);
    return 1;
}

void nativeActionParams(int error, int progress_bar)
{
    say("action params: error messages %s, progress bar %s", error ? "on" : "off", progress_bar ? "on" : "off");
}

char *nativeGetDeviceID(void)
{
    return copy_string(prop("device.id"));
}

void *nativeConnectionInfoType(void)
{
    static struct { int connected; int type; const char *type_name; int subtype; const char *subtype_name; } info;
    info.connected = prop_int("connection.connected");
    info.type = prop_int("connection.type");
    info.type_name = prop("connection.typename");
    info.subtype = prop_int("connection.subtype");
    info.subtype_name = prop("connection.subtypename");
    return &info;
}

void nativeAnalyticsTrack(const char *name, const char *params)
{
    char line[1024];
    snprintf(line, sizeof line, "%s%s%s", name, params ? " " : "", or_empty(params));
    if (event_count < MAX_EVENTS)
        events[event_count++] = strdup(line);
}

void nativeDispatchEvents(void)
{
    for (int i = 0; i < event_count; i++) {
        say("analytics sent: %s", events[i]);
        free(events[i]);
    }
    event_count = 0;
}

const char *nativeGetManifestMetadata(const char *key)
{
    return or_empty(prop("meta.%s", key));
}

/* ---- strings manager ---- */
static char *join_locales(int full)
{
    char list[1024] = "";
    for (int i = 0; i < locale_count; i++) {
        const char *name = full ? prop("language.%s", locales[i]) : NULL;
        strncat(list, name ? name : locales[i], sizeof list - strlen(list) - 2);
        strcat(list, ";");
    }
    return strdup(list);
}

char *nativeStringsGetLocalizationsShort(void)
{
    return join_locales(0);
}

char *nativeStringsGetLocalizationsFull(void)
{
    return join_locales(1);
}

void nativeStringsActivateLocalizationIndex(int index)
{
    if (index >= 0 && index < locale_count)
        active_locale = index;
}

void nativeStringsActivateLocalizationShortName(const char *name)
{
    for (int i = 0; i < locale_count; i++)
        if (name && strcmp(locales[i], name) == 0)
            active_locale = i;
}

int nativeStringsActivateNextLocalization(void)
{
    nativeStringsActivateLocalizationIndex(active_locale + 1);
    return active_locale;
}

int nativeStringsActivatePrevLocalization(void)
{
    nativeStringsActivateLocalizationIndex(active_locale - 1);
    return active_locale;
}

int nativeStringsGetActiveLocalizationIndex(void)
{
    return active_locale;
}

char *nativeStringsGetActiveLocalizationShort(void)
{
    return copy_string(locale_count ? locales[active_locale] : "");
}

int nativeStringsIsMultilang(void)
{
    return locale_count > 1;
}

/* ---- image decoding ---- */
typedef struct { unsigned char *pixels; int width; int height; } Image;

Image *nativeLoadTexture(const void *file, int size)
{
    png_image png;
    memset(&png, 0, sizeof png);
    png.version = PNG_IMAGE_VERSION;
    if (!png_image_begin_read_from_memory(&png, file, size))
        return NULL;
    png.format = PNG_FORMAT_RGBA;
    Image *image = malloc(sizeof *image);
    image->pixels = malloc(PNG_IMAGE_SIZE(png));
    image->width = png.width;
    image->height = png.height;
    if (!png_image_finish_read(&png, NULL, image->pixels, 0, NULL)) {
        free(image->pixels);
        free(image);
        return NULL;
    }
    return image;
}

/* ---- local profiles and their saves ---- */
typedef struct { void *array; int size; } SaveData;

static int find_profile(const char *name)
{
    for (int i = 0; name && i < profile_count; i++)
        if (strcmp(profiles[i].name, name) == 0)
            return i;
    return -1;
}

/* A name that fits and that no other profile has. */
static int free_name(const char *name)
{
    return name && strlen(name) < sizeof profiles[0].name && find_profile(name) < 0;
}

/* The new profile becomes the active one; its index is returned. */
int nativeProfileNewProfile(const char *name)
{
    if (!free_name(name) || profile_count == MAX_ITEMS)
        return HC_RESULT_ERROR;
    memset(&profiles[profile_count], 0, sizeof profiles[0]);
    strcpy(profiles[profile_count].name, name);
    active_profile = profile_count;
    return profile_count++;
}

int nativeProfileNameExists(const char *name)
{
    return find_profile(name) >= 0;
}

int nativeProfileGetIndexByName(const char *name)
{
    return find_profile(name);
}

const char *nativeProfileGetNameByIndex(int index)
{
    return index >= 0 && index < profile_count ? profiles[index].name : NULL;
}

int nativeProfileRenameActiveProfile(const char *name)
{
    if (active_profile < 0 || !free_name(name))
        return 0;
    strcpy(profiles[active_profile].name, name);
    return 1;
}

int nativeProfileActivateProfile(int index)
{
    if (index < 0 || index >= profile_count)
        return 0;
    active_profile = index;
    return 1;
}

int nativeProfileActivateNext(void)
{
    nativeProfileActivateProfile(active_profile + 1);
    return active_profile;
}

int nativeProfileActivatePrev(void)
{
    nativeProfileActivateProfile(active_profile - 1);
    return active_profile;
}

int nativeProfileGetProfileQty(void)
{
    return profile_count;
}

int nativeProfileGetActiveProfileIndex(void)
{
    return active_profile;
}

/* Deleting the active profile activates the first one left. */
int nativeProfileDeleteProfile(int index)
{
    if (index < 0 || index >= profile_count)
        return HC_RESULT_ERROR;
    free(profiles[index].save.bytes);
    memmove(&profiles[index], &profiles[index + 1], (profile_count - index - 1) * sizeof profiles[0]);
    profile_count--;
    if (active_profile == index)
        active_profile = profile_count ? 0 : -1;
    else if (active_profile > index)
        active_profile--;
    return HC_RESULT_OK;
}

int nativeProfileDeleteActiveProfile(void)
{
    return nativeProfileDeleteProfile(active_profile);
}

void nativeProfileRegisterLoadCallback(void (*cb)(void *, int)) { load_cb = cb; }
void nativeProfileRegisterSaveCallback(void *(*cb)(void)) { save_cb = cb; }
void nativeProfieRegisterLoadFromServerCallback(void (*cb)(void *, int)) { server_load_cb = cb; }
void nativeRegisterSaveToServerCB(void *(*cb)(void)) { server_save_cb = cb; }
void nativeSetServerSaveExistsCB(void (*cb)(int)) { server_save_exists_cb = cb; }
void nativeSetSaveToServerResult(void (*cb)(int)) { save_to_server_result_cb = cb; }
void nativeSetLoadFromServerResult(void (*cb)(int)) { load_from_server_result_cb = cb; }

/* Asks the game for its bytes; the SaveData block and its bytes become the stand-in's to free. */
static int take_save(void *(*cb)(void), Blob *blob)
{
    SaveData *data = cb ? cb() : NULL;
    if (!data)
        return 0;
    blob_set(blob, data->array, data->size);
    free(data->array);
    free(data);
    return 1;
}

void nativeProfileSave(void)
{
    Blob blob = {0, NULL};
    if (take_save(save_cb, &blob) && active_profile >= 0) {
        free(profiles[active_profile].save.bytes);
        profiles[active_profile].save = blob;
    } else
        free(blob.bytes);
}

void nativeProfileReload(void)
{
    if (active_profile >= 0 && load_cb)
        load_cb(profiles[active_profile].save.bytes, profiles[active_profile].save.size);
}

/* ---- server saves ---- */
void nativeProfileSaveToServer(void)
{
    if (take_save(server_save_cb, &server_save))
        has_server_save = 1;
    if (save_to_server_result_cb)
        save_to_server_result_cb(has_server_save ? HC_RESULT_OK : HC_RESULT_ERROR);
}

void nativeProfileLoadFromServer(void)
{
    if (has_server_save && server_load_cb)
        server_load_cb(server_save.bytes, server_save.size);
    if (load_from_server_result_cb)
        load_from_server_result_cb(has_server_save ? HC_RESULT_OK : HC_RESULT_ERROR);
}

void nativeProfileDeleteServerSave(void)
{
    has_server_save = 0;
}

void nativeProfileIsServerSaveExists(void)
{
    if (server_save_exists_cb)
        server_save_exists_cb(has_server_save);
}

void nativeActiveProfileGetInfo(int network)
{
    say("info of profile '%s' on network %d requested", active_profile >= 0 ? profiles[active_profile].name : "", network);
}

int nativeProfileIsMoreGamesSupported(void)
{
    return prop("moregames.url") != NULL;
}

void nativeProfileOpenMoreGamesURL(void)
{
    if (prop("moregames.url"))
        say("open URL %s", prop("moregames.url"));
}

/* ---- scores: other players' scores come from "scores.<table>=name:points;name:points" ---- */
typedef struct { char name[64]; int points; int own; } Row;

static int valid_table(int table)
{
    return table >= 0 && table < MAX_TABLES && active_profile >= 0;
}

/* Fills rows with the table sorted by points, the player first among equals; returns the count. */
static int table_rows(int table, Row *rows)
{
    char entry[64];
    int n = 0;
    LocalProfile *p = &profiles[active_profile];
    for (int i = 0; n < MAX_ITEMS && field(prop("scores.%d", table), ';', i, entry, sizeof entry); i++) {
        char *colon = strchr(entry, ':');
        if (!colon)
            continue;
        *colon = 0;
        snprintf(rows[n].name, sizeof rows[n].name, "%s", entry);
        rows[n].points = atoi(colon + 1);
        rows[n++].own = 0;
    }
    if (p->has_score[table]) {
        strcpy(rows[n].name, p->name);
        rows[n].points = p->score[table];
        rows[n++].own = 1;
    }
    for (int i = 1; i < n; i++)
        for (int j = i; j > 0 && (rows[j].points > rows[j - 1].points
                                  || (rows[j].points == rows[j - 1].points && rows[j].own)); j--) {
            Row t = rows[j];
            rows[j] = rows[j - 1];
            rows[j - 1] = t;
        }
    return n;
}

void nativeRegisterSubmitScoreCallBack(void (*cb)(int, int, int, int)) { submit_score_cb = cb; }
void nativeRegisterOnGetScoresCallBack(void (*cb)(int, int *, char **, char **, int, int)) { get_scores_cb = cb; }

void nativeSubmitScores(int table, int score, int network, int progress_bar, int error_message)
{
    Row rows[MAX_ITEMS + 1];
    int position = 0;
    if (valid_table(table)) {
        LocalProfile *p = &profiles[active_profile];
        if (!p->has_score[table] || score > p->score[table])
            p->score[table] = score;
        p->has_score[table] = 1;
        int n = table_rows(table, rows);
        while (position < n && !rows[position].own)
            position++;
        position++;
    }
    if (submit_score_cb)
        submit_score_cb(position ? HC_RESULT_OK : HC_RESULT_ERROR, position, position, position);
}

int nativeProfileGetScore(int table)
{
    return valid_table(table) ? profiles[active_profile].score[table] : 0;
}

/* Rows topOffset..topOffset+topCount-1 and those from aboveCount above the player's row to
 * belowCount below it. */
void nativeGetScores(int table, int network, int top_offset, int top_count, int above_count, int below_count,
                     int progress_bar, int error_message)
{
    static int positions[MAX_ITEMS + 1];
    Row rows[MAX_ITEMS + 1];
    int n = valid_table(table) ? table_rows(table, rows) : 0, own = -1, count = 0, own_row = -1;
    char **names = malloc((n + 1) * sizeof(char *)), **points = malloc((n + 1) * sizeof(char *));
    for (int i = 0; i < n; i++)
        if (rows[i].own)
            own = i;
    for (int i = 0; i < n; i++) {
        if ((i < top_offset || i >= top_offset + top_count) && (own < 0 || i < own - above_count || i > own + below_count))
            continue;
        char text[16];
        snprintf(text, sizeof text, "%d", rows[i].points);
        if (i == own)
            own_row = count;
        positions[count] = i + 1;
        names[count] = strdup(rows[i].name);
        points[count++] = strdup(text);
    }
    if (count == 0) {
        free(names);
        free(points);
        names = points = NULL;
    }
    if (get_scores_cb)
        get_scores_cb(valid_table(table) ? HC_RESULT_OK : HC_RESULT_ERROR, positions, names, points, count, own_row);
}

/* ---- server time ---- */
void nativeSetGetServerTimeCB(void (*cb)(int64_t, int)) { server_time_cb = cb; }

void nativeGetServerTime(int network)
{
    if (server_time_cb)
        server_time_cb((int64_t)time(NULL), 1);
}

/* ---- social networks: "networks=name;name;..." in the order of the network numbers ---- */
static int network_name(int network, char *name)
{
    return network >= 0 && network < MAX_ITEMS && field(prop("networks"), ';', network, name, 64) && name[0];
}

int nativeProfileGetSocialNetworkCount(void)
{
    char name[64];
    int count = 0;
    while (network_name(count, name))
        count++;
    return count;
}

char *nativeProfileGetSocialNetworkName(int network)
{
    char name[64];
    return network_name(network, name) ? strdup(name) : NULL;
}

int nativeNetworkSupported(int network)
{
    char name[64];
    return network_name(network, name);
}

void nativeRegisterNetworkLoginCallBack(void (*cb)(int, int)) { login_cb = cb; }
void nativeRegisterNetworkLogoutCallBack(void (*cb)(int, int)) { logout_cb = cb; }
void nativeRegisterNetworkPublishCallBack(void (*cb)(int, int)) { publish_cb = cb; }

void nativeProfileNetworkLogin(int network, int progress_bar, int error_message)
{
    int ok = nativeNetworkSupported(network);
    if (ok) {
        logged_in[network] = 1;
        say("signed in to network %d", network);
    }
    if (login_cb)
        login_cb(ok ? HC_RESULT_OK : HC_RESULT_ERROR, network);
}

int nativeIsLogined(int network)
{
    return nativeNetworkSupported(network) && logged_in[network];
}

void nativeProfileNetworkLogout(int network, int progress_bar, int error_message)
{
    int ok = nativeIsLogined(network);
    if (ok) {
        logged_in[network] = 0;
        say("signed out of network %d", network);
    }
    if (logout_cb)
        logout_cb(ok ? HC_RESULT_OK : HC_RESULT_ERROR, network);
}

/* External networks: "SSURL<n>=url". */
int nativeProfileIsExternalNetworkSupported(int ext_net)
{
    return prop("SSURL%d", ext_net) != NULL;
}

int nativeProfileIsExternalNetworkURLAvailable(int ext_net)
{
    return nativeProfileIsExternalNetworkSupported(ext_net) && prop("SSURL%d", ext_net)[0];
}

void nativeProfileOpenExternalNetworkURL(int ext_net)
{
    if (nativeProfileIsExternalNetworkURLAvailable(ext_net))
        say("open URL %s", prop("SSURL%d", ext_net));
}

/* Friends: "friend.<i>.name", ".avatar", ".id", ".scores" and ".app" (1 for a user of the app).
   Each of the four lists joins the friends' fields with ';'. */
void nativeRegisterFriendListCallBack(void (*cb)(char *, char *, char *, char *)) { friend_list_cb = cb; }

void nativeProfileGetFriendList(int network, int filter, int score_table, int progress_bar, int error_message)
{
    static const char *fields[4] = {"name", "avatar", "id", "scores"};
    char lists[4][1024] = {"", "", "", ""};
    for (int i = 0, n = 0; prop("friend.%d.name", i); i++) {
        int app = atoi(or_empty(prop("friend.%d.app", i)));
        if ((filter == 1 && !app) || (filter == 2 && app))
            continue;
        for (int f = 0; f < 4; f++) {
            if (n)
                strcat(lists[f], ";");
            strncat(lists[f], or_empty(prop("friend.%d.%s", i, fields[f])), sizeof lists[f] - strlen(lists[f]) - 2);
        }
        n++;
    }
    if (friend_list_cb)
        friend_list_cb(strdup(lists[0]), strdup(lists[1]), strdup(lists[2]), strdup(lists[3]));
}

void nativeSocialNetworkInvite(int network, const char *user_id, const char *message, int progress_bar, int error_message)
{
    say("invite on network %d to user '%s': %s", network, or_empty(user_id), or_empty(message));
}

void nativeSocialNetworkPublish(int network, const char *link, const char *name, const char *caption,
                                const char *description, const char *picture, int progress_bar, int error_message)
{
    int ok = nativeNetworkSupported(network);
    if (ok)
        say("published on network %d: %s", network, or_empty(link));
    if (publish_cb)
        publish_cb(ok ? HC_RESULT_OK : HC_RESULT_ERROR, network);
}

void nativeSocialNetworkSubmitData(int network, const char *key, const void *value, int count, int progress_bar, int error_message)
{
    int i = 0;
    while (i < social_data_count && (social_data[i].net != network || strcmp(social_data[i].key, key) != 0))
        i++;
    if (i == MAX_DATA || strlen(key) >= sizeof social_data[0].key)
        return;
    if (i == social_data_count) {
        memset(&social_data[i], 0, sizeof social_data[0]);
        social_data[i].net = network;
        strcpy(social_data[i].key, key);
        social_data_count++;
    }
    blob_set(&social_data[i].value, value, count);
}

/* Hands over the stored values of the keys asked for; keys with no value are left out. */
void nativeSocialNetworkGetData(int network, char **keys, int key_count, const char *user_id,
                                void (*cb)(char **, void **, int *, int), int progress_bar, int error_message)
{
    char **found_keys = malloc((key_count + 1) * sizeof(char *));
    void **values = malloc((key_count + 1) * sizeof(void *));
    int *lengths = malloc((key_count + 1) * sizeof(int)), count = 0;
    for (int k = 0; k < key_count; k++)
        for (int i = 0; i < social_data_count; i++)
            if (social_data[i].net == network && strcmp(social_data[i].key, keys[k]) == 0) {
                found_keys[count] = strdup(keys[k]);
                values[count] = malloc(social_data[i].value.size + 1);
                memcpy(values[count], social_data[i].value.bytes, social_data[i].value.size);
                lengths[count++] = social_data[i].value.size;
            }
    if (count == 0) {
        free(found_keys);
        free(values);
        free(lengths);
        cb(NULL, NULL, NULL, 0);
    } else
        cb(found_keys, values, lengths, count);
}

/* ---- achievements: each network keeps the highest value reported for an id ---- */
void nativeRegisterSyncAchievementsCallBack(void (*cb)(int, int *, int *, int)) { sync_achievements_cb = cb; }
void nativeRegisterShowAchievementsCallBack(void (*cb)(int)) { show_achievements_cb = cb; }

void nativeProfileSyncAchievements(int network, const int *ids, const int *values, int count, int progress_bar, int error_message)
{
    static int out_ids[MAX_ITEMS], out_values[MAX_ITEMS];
    int ok = nativeNetworkSupported(network), n = 0;
    for (int i = 0; ok && i < count; i++) {
        Achievement *list = achievements[network];
        int j = 0;
        while (j < achievement_count[network] && list[j].id != ids[i])
            j++;
        if (j == achievement_count[network] && j < MAX_ITEMS) {
            list[j].id = ids[i];
            list[j].value = values[i];
            achievement_count[network]++;
        } else if (j < MAX_ITEMS && values[i] > list[j].value)
            list[j].value = values[i];
    }
    for (; ok && n < achievement_count[network]; n++) {
        out_ids[n] = achievements[network][n].id;
        out_values[n] = achievements[network][n].value;
    }
    if (sync_achievements_cb)
        sync_achievements_cb(ok ? HC_RESULT_OK : HC_RESULT_ERROR, out_ids, out_values, n);
}

void nativeShowAchievements(int network, int progress_bar, int error_message)
{
    int ok = nativeNetworkSupported(network);
    if (ok)
        say("achievements of network %d shown", network);
    if (show_achievements_cb)
        show_achievements_cb(ok ? HC_RESULT_OK : HC_RESULT_ERROR);
}

/* ---- app store: "product.<i>.sku", ".name", ".description", ".price" and ".currency" ---- */
static int product_count(void)
{
    int count = 0;
    while (count < MAX_ITEMS && prop("product.%d.sku", count))
        count++;
    return count;
}

int nativeProfileIsProductSupported(int product)
{
    return product >= 0 && product < product_count();
}

int nativeProfileGetProductsCount(int product)
{
    return nativeProfileIsProductSupported(product) ? owned[product] : 0;
}

int nativeGetProductIndexBySKU(const char *sku)
{
    for (int i = 0; i < product_count(); i++)
        if (strcmp(prop("product.%d.sku", i), sku) == 0)
            return i;
    return HC_RESULT_ERROR;
}

char *nativeGetSKUByProductIndex(int index)
{
    return nativeProfileIsProductSupported(index) ? strdup(prop("product.%d.sku", index)) : NULL;
}

void nativeProfileRegisterProductsInfoLoadedCallback(void (*cb)(int, int *, char **, char **, char **, char **, char **))
{
    products_info_cb = cb;
}

static char **product_fields(int count, const char *name)
{
    char **list = malloc((count + 1) * sizeof(char *));
    for (int i = 0; i < count; i++)
        list[i] = copy_string(prop("product.%d.%s", i, name));
    return list;
}

/* Hands over the catalogue; the full price is the store's text "<price> <currency>". */
void nativeRequestProductsInfo(void)
{
    int count = product_count();
    int *ids = malloc((count + 1) * sizeof(int));
    char **full = malloc((count + 1) * sizeof(char *)), text[128];
    for (int i = 0; i < count; i++) {
        ids[i] = i;
        snprintf(text, sizeof text, "%s %s", or_empty(prop("product.%d.price", i)), or_empty(prop("product.%d.currency", i)));
        full[i] = strdup(text);
    }
    if (products_info_cb)
        products_info_cb(count, ids, full, product_fields(count, "name"), product_fields(count, "description"),
                         product_fields(count, "price"), product_fields(count, "currency"));
}

/* Stand-in only: the answer of the store to the next purchases; it never takes money itself. */
void hcsdkStubSetPurchaseAnswer(int state)
{
    purchase_answer = state;
}

void nativeProfileRegisterPurchaseStateChangedCallback(void (*cb)(int, int, char *, char *, int)) { purchase_cb = cb; }

/* The additional data comes back as "`key`key" and "`value`value". */
int nativeProfilePurchaseProduct(int product, char **keys, char **values, int count)
{
    char joined_keys[1024] = "", joined_values[1024] = "";
    if (!nativeProfileIsProductSupported(product))
        return 0;
    for (int i = 0; i < count; i++) {
        snprintf(joined_keys + strlen(joined_keys), sizeof joined_keys - strlen(joined_keys), "`%s", keys[i]);
        snprintf(joined_values + strlen(joined_values), sizeof joined_values - strlen(joined_values), "`%s", values[i]);
    }
    if (purchase_answer == PURCHASE_STATE_PURCHASED)
        owned[product]++;
    say("store dialog for %s: %s", prop("product.%d.sku", product),
        purchase_answer == PURCHASE_STATE_PURCHASED ? "purchased" : "canceled");
    if (purchase_cb)
        purchase_cb(product, purchase_answer, joined_keys, joined_values, count);
    return 1;
}

void nativeRestoreTransactions(int show_window)
{
    for (int i = 0; i < product_count(); i++)
        if (owned[i] && purchase_cb)
            purchase_cb(i, PURCHASE_STATE_PURCHASED, NULL, NULL, 0);
}

void nativeInitSynapsy(void)
{
    say("synapsy initialized");
}

/* ---- offers: "offer.<i>.id", ".description", ".url", ".image", ".bonuses" ---- */
void nativeGetOffersCompletedRegisterCB(void (*cb)(int, char **, char **, char **, char **, char **)) { offers_cb = cb; }

void nativeGetOffers(void)
{
    static const char *fields[5] = {"id", "description", "url", "image", "bonuses"};
    static const char *lists[5][MAX_ITEMS];
    int count = 0;
    for (; count < MAX_ITEMS && prop("offer.%d.id", count); count++)
        for (int f = 0; f < 5; f++)
            lists[f][count] = or_empty(prop("offer.%d.%s", count, fields[f]));
    if (offers_cb)
        offers_cb(count, (char **)lists[0], (char **)lists[1], (char **)lists[2], (char **)lists[3], (char **)lists[4]);
}

/* ---- promo: "bonuses=key;value|key;value", "promocode.supported=1" ---- */
void nativeSetBonusesCB(void (*cb)(char **, char **, int)) { bonuses_cb = cb; }

int nativeIsBonusesSupported(void)
{
    return prop("bonuses") != NULL;
}

void nativeCheckBonuses(int num)
{
    char pair[128];
    int count = 0;
    if (!nativeIsBonusesSupported())
        return;
    char **keys = malloc(MAX_ITEMS * sizeof(char *)), **values = malloc(MAX_ITEMS * sizeof(char *));
    for (int i = 0; count < MAX_ITEMS && field(prop("bonuses"), '|', i, pair, sizeof pair); i++) {
        char *sep = strchr(pair, ';');
        if (!sep)
            continue;
        *sep = 0;
        keys[count] = strdup(pair);
        values[count++] = strdup(sep + 1);
    }
    if (bonuses_cb)
        bonuses_cb(keys, values, count);
}

int nativeIsPromocodeSupported(void)
{
    return prop_int("promocode.supported");
}

void nativeShowPromocodeForm(void)
{
    if (nativeIsPromocodeSupported())
        open_window("promocode form", NULL);
}

/* ---- server articles: "articles.total", "articles.new"; showing them reads the new ones ---- */
int nativeServerArticlesIsSupported(int channel)
{
    return prop("articles.total") != NULL;
}

void nativeServerArticlesInit(int channel, void (*cb)(int, int))
{
    cb(channel, articles_new);
}

void nativeServerArticlesShowButton(int channel, int x, int y, int anchor)
{
    say("articles button shown at (%d, %d), anchor %d", x, y, anchor);
}

void nativeServerArticlesHideButton(int channel)
{
    say("articles button hidden");
}

int nativeServerArticlesGetQuantity(int channel, int total)
{
    return total ? prop_int("articles.total") : articles_new;
}

void nativeServerArticleShow(int channel)
{
    open_window("articles", NULL);
    articles_new = 0;
}

void nativeServerArticleHide(int channel)
{
    close_window("articles");
}

int nativeIsArticlesShown(int channel)
{
    return find_window("articles") >= 0;
}

/* ---- ads: the fullscreen banner is a window, the small one is not ---- */
void nativeServerADInit(int banner_type, int move_type, int align, int x, int y)
{
    say("%s banner set up: move type %d, align %d, offset (%d, %d)", banner_type ? "fullscreen" : "small",
        move_type, align, x, y);
}

void nativeServerADPlay(int banner_type)
{
    if (banner_type)
        open_window("fullscreen ad", NULL);
    else
        say("small banner shown");
}

void nativeServerADStop(int banner_type)
{
    if (banner_type)
        close_window("fullscreen ad");
    else
        say("small banner hidden");
}
