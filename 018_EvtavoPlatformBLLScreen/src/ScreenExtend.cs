/*
 * Holds two bindable privacy flags. ScreenProto sets one of them from a search result, chosen by
 * which app answered, and stores the object serialized as PublishInfo.
 */
using Evtavo.Platform.ViewModel;


namespace Evtavo.Platform.BLL.Screen
{
  public class ScreenExtend : ViewModelBase
  {
    private bool _isPrivacy;
    private bool _isSysPrivacy;

    public bool IsPrivacy
    {
      get
      {
        return this._isPrivacy;
      }
      set
      {
        this.SetProperty<bool>(ref this._isPrivacy, value, nameof (IsPrivacy));
      }
    }

    public bool IsSysPrivacy
    {
      get
      {
        return this._isSysPrivacy;
      }
      set
      {
        this.SetProperty<bool>(ref this._isSysPrivacy, value, nameof (IsSysPrivacy));
      }
    }
  }
}
