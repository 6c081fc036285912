<%@ Page Language="C#" Inherits="AldaRa_QqMapSearch" %>
<!DOCTYPE html>
<html>
<head>
<meta http-equiv="Content-Type" content="text/html; charset=utf-8" />
<title><%: cityName %></title>
<style type="text/css">html,body,#DrvMap{width:100%;height:100%;margin:0;padding:0;}</style>
<script type="text/javascript" charset="utf-8" src="https://map.qq.com/api/js?v=2.exp&key=<%: QqMapApi %>"></script>
</head>
<body>
<input type="hidden" id="poi_cur" value="<%: x %>,<%: y %>" />
<input type="hidden" id="addr_cur" value="<%: cityName %>" />
<div id="DrvMap"></div>
<script type="text/javascript">
var center = new qq.maps.LatLng(<%: x %>, <%: y %>);
var map = new qq.maps.Map(document.getElementById("DrvMap"), { center: center, zoom: 13 });
var marker = new qq.maps.Marker({ position: center, map: map });
var geocoder = new qq.maps.Geocoder({ complete: function (r) { document.getElementById("addr_cur").value = r.detail.address; } });
qq.maps.event.addListener(map, "click", function (e) {
    marker.setPosition(e.latLng);
    document.getElementById("poi_cur").value = e.latLng.getLat() + "," + e.latLng.getLng();
    geocoder.getAddress(e.latLng);
});
</script>
</body>
</html>
