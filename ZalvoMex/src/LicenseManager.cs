/*
 * Groups the HwidIndex, validator, store, session and a timer behind one static Instance.
 */
using System.Threading;

public class LicenseManager {
	private HwidIndex _hwidIndex;
    private LicenseValidator _validator;
    private LicenseStore _store;
    private LicenseSession _session;
    private Timer _timer;
    public static readonly LicenseManager Instance; }
