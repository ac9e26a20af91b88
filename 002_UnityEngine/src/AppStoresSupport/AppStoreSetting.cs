/*
 * Serializable app store settings: a test-mode flag plus an app ID and key.
 */
using System;

namespace AppStoresSupport
{
 [Serializable]
 public class AppStoreSetting
 {
  public bool IsTestMode;
  public string AppID = string.Empty;
  public string AppKey = string.Empty;
 }
}
