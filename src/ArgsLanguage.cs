/*
 * Event arguments carrying one LanguageInput value, set in the constructor and also settable
 * later.
 */
namespace SchoolProject
{
  using System;
  using UnityEngine;

  public class ArgsLanguage : EventArgs
  {
    public ArgsLanguage (Languages.LanguageInput _language)
    {
      Language = _language;
    }

    public Languages.LanguageInput Language { get; set; }
  }
}
