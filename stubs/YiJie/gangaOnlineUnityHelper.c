/* Stand-in for the YiJie channel SDK's native Unity helper (libgangaOnlineUnityHelper), loaded by the
   [DllImport("gangaOnlineUnityHelper")]s in FB.cs, MenuManager.cs, ShopScript.cs and Letterboxing.cs.
   Answers go back through UnitySendMessage, which the engine stand-in registers (GangaOnlineUnityHelper.cs).
   pay/charge never pay: they answer failure ("1"). exit answers "1": the channel has no exit dialog of its own.
   login does nothing: nobody signs in. Built with -fno-builtin, so exit here is this library's own. */

typedef void (*send_message_fn)(const char *gameObject, const char *method, const char *message);

static send_message_fn UnitySendMessage;

void setUnitySendMessage(send_message_fn fn) { UnitySendMessage = fn; }

static void answer(const char *gameObject, const char *listener, const char *json)
{
    if (UnitySendMessage && gameObject && listener) UnitySendMessage(gameObject, listener, json);
}

void pay(void *context, const char *gameObject, int unitPrice, const char *unitName, int count,
         const char *callBackInfo, const char *callBackUrl, const char *payResultListener)
{
    answer(gameObject, payResultListener, "{\"result\":\"1\",\"data\":\"no payment here\"}");
}

void charge(void *context, const char *gameObject, const char *itemName, int unitPrice, int count,
            const char *callBackInfo, const char *callBackUrl, const char *payResultListener)
{
    answer(gameObject, payResultListener, "{\"result\":\"1\",\"data\":\"no payment here\"}");
}

void exit(void *context, const char *gameObject, const char *listener)
{
    answer(gameObject, listener, "{\"result\":\"1\",\"data\":\"\"}");
}

void login(void *context, const char *customParams) { }

void logout(void *context, const char *customParams) { }

void setLoginListener(void *context, const char *gameObject, const char *listener) { }
