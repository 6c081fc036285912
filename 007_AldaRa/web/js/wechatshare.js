// WeChat share of the page: QuameNo BeltedorWechatSet.setWechatShare writes the JS-SDK signature
// ({garlevex:appshare} label) and calls wechatshare(...). It configures the WeChat JS-SDK with it
// and sets what "send to friend" and "share to moments" show. Outside the WeChat browser the
// JS-SDK does nothing.
function wechatshare(timestamp, appId, nonceStr, signature, title, desc, pageUrl, imgUrl) {
    function setup() {
        wx.config({ debug: false, appId: appId, timestamp: timestamp, nonceStr: nonceStr, signature: signature,
            jsApiList: ['updateAppMessageShareData', 'updateTimelineShareData', 'onMenuShareAppMessage', 'onMenuShareTimeline'] });
        wx.ready(function () {
            var share = { title: title, desc: desc, link: pageUrl, imgUrl: imgUrl };
            if (wx.updateAppMessageShareData) { wx.updateAppMessageShareData(share); wx.updateTimelineShareData(share); }
            else { wx.onMenuShareAppMessage(share); wx.onMenuShareTimeline(share); }
        });
    }
    if (window.wx) { setup(); return; }
    var s = document.createElement('script');
    s.src = 'https://res.wx.qq.com/open/js/jweixin-1.6.0.js';
    s.onload = setup;
    document.getElementsByTagName('head')[0].appendChild(s);
}
