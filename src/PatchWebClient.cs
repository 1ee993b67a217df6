/*
 * Wraps one WebClient for file downloads and forwards its progress and completion events to
 * delegates set by the caller, dropping cancelled completions. init must run once for each client
 * to attach the handlers.
 */
using UnityEngine;
using System.Net;
using System.ComponentModel;
using System;

public class PatchWebClient
{
    private WebClient webClient = new WebClient();
    public DownloadProgressChangedEventHandler mProgressChangeCall;
    public AsyncCompletedEventHandler mDownloadComplateCall;

    public void init()
    {
        webClient.DownloadProgressChanged += webClient_DownloadProgressChanged;
        webClient.DownloadFileCompleted += webClient_DownloadCompleted;
    }

    public void downLoadFile(string url, string savePath)
    {
        // A busy client is cancelled and replaced by a fresh one with its handlers attached, so
        // only one download runs at a time. The old client's cancelled completion is not
        // forwarded.
        if (webClient.IsBusy)
        {
            webClient.CancelAsync();
            webClient = new WebClient();
            init();
        }

        Debug.Log("开始下载" + url);
        webClient.DownloadFileAsync(new Uri(url), savePath);
    }

    public void downLoadFile(string url, string savePath, DownloadProgressChangedEventHandler proc, AsyncCompletedEventHandler complate)
    {
        if (webClient.IsBusy)
        {
            webClient.CancelAsync();
            webClient = new WebClient();
            init();
        }

        // Replaces the stored delegates, so later calls to the two-argument overload also report
        // to these.
        mProgressChangeCall = proc;
        mDownloadComplateCall = complate;

        Debug.Log("开始下载" + url);
        webClient.DownloadFileAsync(new Uri(url), savePath);
    }

    private void webClient_DownloadProgressChanged(object sender, DownloadProgressChangedEventArgs e)
    {
        if (mProgressChangeCall != null)
        {
            mProgressChangeCall(sender, e);
        }
    }

    private void webClient_DownloadCompleted(object sender, AsyncCompletedEventArgs e)
    {
        if (e.Cancelled)
        {
            return;
        }

        if (mDownloadComplateCall != null)
        {
            mDownloadComplateCall(sender, e);
        }
    }
}
