/* Stand-in for the App Store (the native iOS purchase code behind Bonjour). It exports the ten
 * functions Bonjour imports from "__Internal". A pack's status is -1 until it is bought, then the
 * store's answer: 3 (failed), as nothing here can be paid. StoreKitSetAnswer lets a test alone
 * choose another answer (1: purchased). */

static int answer = 3;
static int status[5] = { -1, -1, -1, -1, -1 };

void StoreKitSetAnswer(int value) { answer = value; }

void _BuyThisInAppPackage1(void) { status[0] = answer; }
void _BuyThisInAppPackage2(void) { status[1] = answer; }
void _BuyThisInAppPackage3(void) { status[2] = answer; }
void _BuyThisInAppPackage4(void) { status[3] = answer; }

int _GetStatusPack1(void) { return status[0]; }
int _GetStatusPack2(void) { return status[1]; }
int _GetStatusPack3(void) { return status[2]; }
int _GetStatusPack4(void) { return status[3]; }

int _NewWorld(void) { status[4] = answer; return status[4]; }
int _GetStatusNewWorld(void) { return status[4]; }
