/* Stand-in for the iOS native side that SelneRo/SDK.cs reaches through [DllImport("__Internal")],
   built by gcc into __Internal.so beside the binaries. Nothing reaches WeChat, XianLiao, QQ or
   Alipay: each function prints its name and argument, and a payment is never made. */
#include <stdio.h>
#include <stdlib.h>
#include <string.h>

static char *clipboard;

static void say(const char *name, const char *arg)
{
    printf("%s %s\n", name, arg ? arg : "");
    fflush(stdout);
}

#define TAKES_JSON(name) void name(const char *json_str) { say(#name, json_str); }
#define TAKES_NOTHING(name) void name(void) { say(#name, NULL); }

TAKES_JSON(WechatInit)
TAKES_JSON(WechatLogin)
TAKES_JSON(WechatShare)
TAKES_JSON(XianLiaoLogin)
TAKES_NOTHING(QueryXianLiaoOpenInfo)
TAKES_NOTHING(CleanXianLiaoOpenInfo)
TAKES_JSON(XianLiaoShareText)
TAKES_JSON(XianLiaoShareDataImage)
TAKES_JSON(XianLiaoShareUrlImage)
TAKES_JSON(XianLiaoShareGame)
TAKES_JSON(XianLiaoShareLink)
TAKES_JSON(QQInit)
TAKES_JSON(QQLogin)
TAKES_JSON(AlipayInit)
TAKES_NOTHING(_forceToSpeaker)
TAKES_NOTHING(_GetUrlSchemeInfo)
TAKES_NOTHING(_CleanUrlSchemeInfo)
TAKES_NOTHING(__FeedbackVibratorIOS)

void WechatPay(const char *json_str) { say("WechatPay unpaid", json_str); }
void AlipayPay(const char *json_str) { say("AlipayPay unpaid", json_str); }

void _CopyTextToClipboard(const char *text)
{
    free(clipboard);
    clipboard = strdup(text ? text : "");
    say("_CopyTextToClipboard", text);
}

void _GetClipboardText(void) { say("_GetClipboardText", clipboard); }

/* The battery as iOS reports it: level 0..1 or -1, state 0 unknown, 1 unplugged, 2 charging, 3 full. */
static int battery(const char *file, char *value, int size)
{
    char path[128];
    snprintf(path, sizeof path, "/sys/class/power_supply/BAT0/%s", file);
    FILE *f = fopen(path, "r");
    int found = f && fgets(value, size, f);
    if (f)
        fclose(f);
    return found;
}

float __GetIOSBatterPower(void)
{
    char value[32];
    float level = battery("capacity", value, sizeof value) ? atoi(value) / 100.0f : -1;
    printf("__GetIOSBatterPower %g\n", level);
    fflush(stdout);
    return level;
}

int __GetIOSBatteryState(void)
{
    char value[32];
    int state = 0;
    if (battery("status", value, sizeof value))
        state = !strncmp(value, "Discharging", 11) ? 1 : !strncmp(value, "Charging", 8) ? 2 : !strncmp(value, "Full", 4) ? 3 : 0;
    printf("__GetIOSBatteryState %d\n", state);
    fflush(stdout);
    return state;
}
