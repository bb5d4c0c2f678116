insert into cost_tj_settab(id,type,pname,tname,title,ico,sortid,isyc,jssortid,bz,mbid,tname1,zhlb) values
(1,'1','tjb','xx','工程信息','1',1,1,0,'',1,'',''),(2,'1','tjb','xlxx','线路信息','2',2,1,0,'',1,'',''),
(3,'1','tjb','zjf','定额计价','3',3,1,2,'',1,'Cost_tj_tjb','-1'),(4,'1','tjb','zcsb','主材设备','4',4,1,-1,'',1,'Cost_tj_zjb','-1'),
(5,'1','tjb','rcj','人材机汇总','5',5,1,1,'',1,'Cost_tj_cjb','-2'),(6,'1','tjb','zzj','取费表','6',6,1,4,'',1,'Cost_tj_fyb','-4'),
(7,'1','tjb','csf','其他费用','7',7,1,3,'',1,'Cost_tj_fyb','-5'),(8,'1','tjb','zj','概算表','8',8,1,-1,'',1,'Cost_tj_tjb','-1'),
(9,'1','tjb','hzb','汇总表','9',9,1,5,'',1,'Cost_tj_hzb','-3'),(10,'1','tjb','bb','报表','10',10,1,-1,'',1,'Cost_tj_bb','-1');
