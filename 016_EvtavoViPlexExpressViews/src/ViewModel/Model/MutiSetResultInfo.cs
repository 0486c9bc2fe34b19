/*
 * Bundles a failure count with per-screen results, which MutiSetResultViewModel.SetPara loads.
 */
using System.Collections.Generic;

namespace Evtavo.ViPlex.Express.Views.ViewModel.Model
{
  public class MutiSetResultInfo
  {
    public int FailedNum { get; set; }

    public List<ScreenSetResult> Detail { get; set; }

  }
}
