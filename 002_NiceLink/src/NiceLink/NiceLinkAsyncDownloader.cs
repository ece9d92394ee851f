namespace Belvanor.NiceLink {
	public delegate void RecievingEventHandler(object sender, RecievingEventArgs e);
}
