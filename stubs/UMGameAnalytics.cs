// Stand-in for the Umeng analytics namespace, which can't be had here: the scripts only import it
// and call nothing in it.
namespace UMGameAnalyticsLib.UMCustomEvent { }
